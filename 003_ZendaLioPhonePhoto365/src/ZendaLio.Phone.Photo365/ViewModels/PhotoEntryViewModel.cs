using System;
using System.Windows.Media.Imaging;
using ZendaLio.Framework;
using ZendaLio.Framework.ViewModels;
using ZendaLio.Phone.Photo365.DataModel;
using ZendaLio.Phone.Photo365.DataModel.Helpers;
using ZendaLio.Phone.Photo365.DataModel.Repositories;

namespace ZendaLio.Phone.Photo365.ViewModels
{
    public class PhotoEntryViewModel : ViewModelBase
    {
        private readonly IPhotoEntryRepository _repository = ServiceLocator.GetInstance<IPhotoEntryRepository>();
        private readonly PhotoEntryDataModel _entry;
        private WriteableBitmap _imageSource;

        public PhotoEntryViewModel(DateTime date)
        {
            // New entries get a fresh ID and no photo. Nothing is stored until SavePhoto or
            // SaveNote runs.
            _entry = new PhotoEntryDataModel { ID = Guid.NewGuid(), Date = date };
        }

        public PhotoEntryViewModel(PhotoEntryDataModel entry)
        {
            _entry = entry;
        }

        public Guid ID
        {
            get { return _entry.ID; }
        }

        public Guid? PhotoID
        {
            get { return _entry.PhotoID; }
        }

        public string Note
        {
            get { return _entry.Note; }
            set
            {
                _entry.Note = value;
                NotifyOfPropertyChange(() => Note);
            }
        }

        public WriteableBitmap ImageSource
        {
            get
            {
                // Loaded lazily on first read and cached. Stays null while the entry has no photo.
                if (_imageSource == null && _entry.PhotoID.HasValue)
                    _imageSource = BinaryDataSaver.Load(_entry.PhotoID.Value);
                return _imageSource;
            }
        }

        public void SetPhotoSource(WriteableBitmap bitmap)
        {
            // Kept in memory only; it is written to storage by SavePhoto.
            _imageSource = bitmap;
            NotifyOfPropertyChange(() => ImageSource);
        }

        /// <summary>
        /// Each save writes under a new PhotoID after deleting the old file. _imageSource must
        /// already be set.
        /// </summary>
        public void SavePhoto()
        {
            if (_entry.PhotoID.HasValue)
                BinaryDataSaver.Delete(_entry.PhotoID.Value);
            _entry.PhotoID = Guid.NewGuid();
            BinaryDataSaver.Save(_entry.PhotoID.Value, _imageSource);
            _repository.Add(_entry);
        }

        /// <summary>
        /// Setting Note alone stores nothing; this call persists it.
        /// </summary>
        public void SaveNote()
        {
            _repository.Add(_entry);
        }
    }
}
