using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using ZendaLio.Framework;
using ZendaLio.Framework.ViewModels;
using ZendaLio.Phone.Photo365.DataModel;
using ZendaLio.Phone.Photo365.DataModel.Repositories;
using ZendaLio.Phone.Photo365.DataModel.Helpers;
using Microsoft.Phone.Tasks;

namespace ZendaLio.Phone.Photo365.ViewModels
{
    public class PhotosViewModel : ViewModelBase
    {

        public DateTime Date
        {
            get { return _date; }
            // Neither reloads nor notifies; call LoadData after changing it.
            set { _date = value; }
        }

        public ObservableCollection<PhotoEntryViewModel> ItemsCollection
        {
            get { return _itemsCollection; }
            set
            {
                _itemsCollection = value;
                NotifyOfPropertyChange(() => ItemsCollection);
            }
        }

        public string DateString
        {
            get
            {
                return _date.ToString("dd MMMM yyyy");
            }
        }

        private readonly IPhotoEntryRepository _repository = ServiceLocator.GetInstance<IPhotoEntryRepository>();
        private ObservableCollection<PhotoEntryViewModel> _itemsCollection;
        private DateTime _date;

        public PhotosViewModel(DateTime date)
        {
            _date = date;
            LoadData();
        }

        public void LoadData()
        {
            // Clearing rather than replacing keeps the instance that bindings already hold.
            if(_itemsCollection != null)
                _itemsCollection.Clear();

            if(_itemsCollection == null)
                _itemsCollection = new ObservableCollection<PhotoEntryViewModel>();

            // Compares date parts only, so a photo taken at 09:30 on 10 March matches a _date of
            // 10 March at midnight.
            var allEntries = _repository.GetAll().Where(n => n.Date.Date == _date.Date);

            foreach (var entry in allEntries)
            {
                 _itemsCollection.Add(new PhotoEntryViewModel(entry));
            }

           // The empty entry always comes last, after the stored ones.
           AddEmptyEntry();

           NotifyOfPropertyChange(() => ItemsCollection);
           NotifyOfPropertyChange(() => DateString);
        }

        public void AddEmptyEntry()
        {
            ItemsCollection.Add(new PhotoEntryViewModel(_date));
        }

        public void DeleteEntry(PhotoEntryViewModel entry)
        {
            BinaryDataSaver.Delete(entry.PhotoID.GetValueOrDefault());
            _repository.Delete(entry.ID);
            _itemsCollection.Remove(entry);
        }

        /// <summary>
        /// Nearest neighbour with no aspect-ratio correction. Source X is floor(trgX * srcW /
        /// trgW), e.g. 1000 to 400 gives delta 2.5, so trgX 3 takes srcX 7. srcX stays below the
        /// source width because trgX is below trgWidth.
        /// </summary>
        public static WriteableBitmap ScaleImage(WriteableBitmap src, int trgWidth, int trgHeight)
        {
            var result = new WriteableBitmap(trgWidth, trgHeight);

            int trgPixelIndex = 0;

            float srcXDelta = (float)src.PixelWidth/trgWidth;
            float srcYDelta = (float)src.PixelHeight/trgHeight;

            for (int trgY = 0; trgY < trgHeight; trgY++)
            {
                for (int trgX = 0; trgX < trgWidth; trgX++)
                {
                    int srcX = (int)(trgX * srcXDelta);

                    int srcY = (int)(trgY * srcYDelta);

                    result.Pixels[trgPixelIndex] = src.Pixels[(srcY * src.PixelWidth) + srcX];

                    trgPixelIndex++;
                }
            }

            return result;
        }

        public static WriteableBitmap ScaleImage(WriteableBitmap src)
        {
            int trgWidth = 480;
            int trgHeight = 800;

            int srcWidth = src.PixelWidth;
            int srcHeight = src.PixelHeight;

            // A bitmap that already fits in either orientation is returned as the same instance.
            // For example, 800x480 fits rotated.
            if ((srcWidth <= trgWidth
                 && srcHeight <= trgHeight)
                ||
                (srcWidth <= trgHeight
                 && srcHeight <= trgWidth))
            {
                return src;
            }

            double scale;

            // Compares aspect ratios by cross-multiplying. Wider than 480:800 means width-limited:
            // 2000x1000 scales by 0.24 to 480x240. Otherwise height-limited: 1000x2000 scales by
            // 0.4 to 400x800.
            if (srcWidth * trgHeight >= srcHeight * trgWidth)
            {
                scale = (double)trgWidth / srcWidth;

                srcWidth = trgWidth;

                // The cast truncates toward zero.
                srcHeight = (int)(scale * srcHeight);

                return ScaleImage(src, srcWidth, srcHeight);
            }

            scale = (double)trgHeight / srcHeight;

            srcHeight = trgHeight;

            srcWidth = (int)(scale * srcWidth);

            return ScaleImage(src, srcWidth, srcHeight);
        }
    }
}
