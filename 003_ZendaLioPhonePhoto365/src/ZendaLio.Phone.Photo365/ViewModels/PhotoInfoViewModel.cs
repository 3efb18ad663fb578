using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Imaging;
using ZendaLio.Framework.ViewModels;
using ZendaLio.Phone.Photo365.DataModel.Helpers;
using ZendaLio.Framework.Threading;

namespace ZendaLio.Phone.Photo365.ViewModels
{
    public class PhotoInfoViewModel : ViewModelBase
    {
        private static BitmapSource DefaultPhoto;

        /// <summary>
        /// A BitmapImage has to be created on the UI thread. Off that thread the creation is only
        /// queued, so BackgroundSource stays null until it runs.
        /// </summary>
        static PhotoInfoViewModel()
        {
            if (!UiDispatcher.CheckAccess())
                UiDispatcher.BeginInvoke(() =>
                {
                    DefaultPhoto = new BitmapImage(new Uri("/ZendaLio.Phone.Photo365;component/Resources/Images/day_button.png", UriKind.RelativeOrAbsolute));
                });
            else
                DefaultPhoto = new BitmapImage(new Uri("/ZendaLio.Phone.Photo365;component/Resources/Images/day_button.png", UriKind.RelativeOrAbsolute));
        }

        public DateTime Date { get { return _date; } }

        public int DayNumber { get { return _date.Day; } }

        /// <summary>
        /// Visible when the day has a photo; HasPhoto below is its opposite.
        /// </summary>
        public Visibility HasPhotoInvert
        {
            get
            {
                if (!HasPhotoID) return Visibility.Collapsed;
                return Visibility.Visible;
            }
        }

        public Visibility HasPhoto
        {
            get
            {
                if (!HasPhotoID) return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }

        private bool HasPhotoID
        {
            get
            {
                // A null ID and Guid.Empty both mean the day has no photo.
                if (!_photoID.HasValue || _photoID == Guid.Empty)
                    return false;

                return true;
            }
        }

         public float ItemOpacity
        {
            get
            {
                // Days outside the current month are drawn at half opacity.
                if (_isCurrentMonth)
                    return 1.0f;

                return 0.5f;
            }
        }

        public BitmapSource ImageSource
        {
            get
            {
                if (HasPhotoID && _isPhotoLoaded)
                    return _imageSource;
                // The first read loads the image and raises the change for this property.
                if (HasPhotoID && !_isPhotoLoaded)
                {
                    LoadPhotoFromID();
                    return _imageSource;
                }

                return null;
            }
        }

        public BitmapSource BackgroundSource { get { return DefaultPhoto; } }

        private readonly bool _isCurrentMonth;

        private DateTime _date;
        private Guid? _photoID;
        private BitmapSource _imageSource;
        private bool _isPhotoLoaded;

        public PhotoInfoViewModel(DateTime date, bool isCurrentMonth)
        {
            _date = date;
            _isCurrentMonth = isCurrentMonth;
            _photoID = null;
        }

        public PhotoInfoViewModel(DateTime date, bool isCurrentMonth, Guid photoID)
        {
            _date = date;
            _isCurrentMonth = isCurrentMonth;
            _photoID = photoID;
        }

        public void LoadPhotoFromID()
        {
            if (!HasPhotoID) return;

            _imageSource = BinaryDataSaver.Load(_photoID.GetValueOrDefault());
            // Set whatever Load returns, so the getter does not load again.
            _isPhotoLoaded = true;
            NotifyOfPropertyChange(() => ImageSource);
        }
    }
}
