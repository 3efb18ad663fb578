using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Media.Imaging;
using Xunit;
using ZendaLio.Phone.Photo365.DataModel.Helpers;
using ZendaLio.Phone.Photo365.DataModel.Repositories;
using ZendaLio.Phone.Photo365.UI;
using ZendaLio.Phone.Photo365.ViewModels;
using Photo365App = ZendaLio.Phone.Photo365.App;

namespace ZendaLio.Tests
{
    public class Photo365Tests
    {
        static Photo365Tests()
        {
            // Gives each run a fresh data folder so saved photos never mix with other runs. It
            // runs before any repository is created.
            Environment.SetEnvironmentVariable("ZENDALIO_DATA_FOLDER", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
        }

        public Photo365Tests()
        {
            var app = new Photo365App();
            // Application_Launching is private, so it is invoked by reflection with (app, null) as
            // sender and args.
            typeof(Photo365App).GetMethod("Application_Launching", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(app, new object[] { app, null });
        }

        private static PhotoEntryViewModel SavePhoto(DateTime date, int width = 6, int height = 4)
        {
            var entry = new PhotoEntryViewModel(date);
            entry.SetPhotoSource(new WriteableBitmap(width, height));
            entry.SavePhoto();
            return entry;
        }

        [Fact]
        public void MonthGridStartsOnTheFirstDayOfTheWeekAndShowsPhotos()
        {
            // March 2031 begins on a Saturday. With Monday first, the grid therefore starts on 24
            // February. Cells [0,4] and [5,6] are 28 February and 6 April (other months, 0.5).
            // Cell [2,0] is 10 March, the photo day.
            var culture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            culture.DateTimeFormat.FirstDayOfWeek = DayOfWeek.Monday;
            // This changes the culture for the whole thread, not just this test.
            CultureInfo.CurrentCulture = culture;
            SavePhoto(new DateTime(2031, 3, 10, 9, 30, 0));
            int loaded = 0;
            var viewModel = new MainViewModel(() => loaded++);

            viewModel.CurrentDate = new DateTime(2031, 4, 15);
            viewModel.GoToPreviousMonth();
            viewModel.ReloadPhotos();

            PhotoInfoViewModel[,] days = viewModel.DaysArray;
            Assert.Equal(1, loaded);
            Assert.Equal(new DateTime(2031, 2, 24), days[0, 0].Date);
            Assert.Equal(new[] { 0.5f, 1f, 1f, 0.5f }, new[] { days[0, 4].ItemOpacity, days[0, 5].ItemOpacity, days[4, 6].ItemOpacity, days[5, 6].ItemOpacity });
            Assert.Equal(Visibility.Visible, days[2, 0].HasPhotoInvert);
            // A width of 6 shows that the stored bitmap itself was read back.
            Assert.Equal(6, days[2, 0].ImageSource.PixelWidth);
            Assert.Null(days[2, 1].ImageSource);

            // April 2031 begins on a Tuesday, so its grid starts on Monday 31 March.
            viewModel.GoToNextMonth();
            viewModel.ReloadPhotos();
            Assert.Equal(new DateTime(2031, 3, 31), viewModel.DaysArray[0, 0].Date);
        }

        [Fact]
        public void DayNumberConverterPicksTheCellOrZeroForABadParameter()
        {
            var days = new PhotoInfoViewModel[6, 7];
            days[2, 3] = new PhotoInfoViewModel(DateTime.Today, true);
            var converter = new DayNumberConverter();

            // The parameter is "row,col". A malformed one yields the int 0, not null.
            Assert.Same(days[2, 3], converter.Convert(days, null, "2,3", null));
            Assert.Equal(0, converter.Convert(days, null, "2", null));
            Assert.Equal(0, converter.Convert(days, null, "2,", null));
        }

        [Fact]
        public void DayListsItsPhotosThenAddNewAndDeletesOne()
        {
            var date = new DateTime(2032, 6, 1);
            PhotoEntryViewModel first = SavePhoto(date.AddHours(8));
            SavePhoto(date.AddHours(20));

            var viewModel = new PhotosViewModel(date);
            // Expects the saved entries in repository order, followed by the trailing empty entry
            // with a null PhotoID.
            Assert.Equal(new Guid?[] { first.PhotoID, viewModel.ItemsCollection[1].PhotoID, null }, viewModel.ItemsCollection.Select(e => e.PhotoID));
            Assert.NotNull(viewModel.ItemsCollection[1].PhotoID);

            viewModel.DeleteEntry(viewModel.ItemsCollection[0]);

            Assert.Equal(2, viewModel.ItemsCollection.Count);
            // A fresh view model also has two items: one photo plus the empty entry. This shows
            // the delete reached the repository.
            Assert.Equal(2, new PhotosViewModel(date).ItemsCollection.Count);
            Assert.Null(BinaryDataSaver.Load(first.PhotoID.Value));
        }

        [Fact]
        public void ScaleImageFitsWithin480By800()
        {
            var portrait = new WriteableBitmap(1000, 2000);
            var small = new WriteableBitmap(300, 200);

            WriteableBitmap scaledPortrait = PhotosViewModel.ScaleImage(portrait);
            WriteableBitmap scaledLandscape = PhotosViewModel.ScaleImage(new WriteableBitmap(2000, 1000));

            // 1000x2000 is height-limited (x0.4) to 400x800. 2000x1000 is width-limited (x0.24) to
            // 480x240.
            Assert.Equal(new[] { 400, 800, 480, 240 }, new[] { scaledPortrait.PixelWidth, scaledPortrait.PixelHeight, scaledLandscape.PixelWidth, scaledLandscape.PixelHeight });
            Assert.Same(small, PhotosViewModel.ScaleImage(small));
        }

        [Fact]
        public void SavedPhotoAndNoteAreKeptAcrossANewRepository()
        {
            int total = Photo365App.TotalSavedPhotos;
            PhotoEntryViewModel entry = SavePhoto(new DateTime(2033, 1, 5), 8, 2);
            entry.Note = "snow";
            entry.SaveNote();

            // A new repository reads from storage, so this proves persistence rather than
            // in-memory state.
            var kept = new PhotoEntryRepository().GetAll().Single(e => e.ID == entry.ID);

            // The count rises by one even though the entry was added twice, once by SavePhoto and
            // once by SaveNote.
            Assert.Equal(total + 1, Photo365App.TotalSavedPhotos);
            Assert.Equal("snow", kept.Note);
            Assert.Equal(new DateTime(2033, 1, 5), kept.Date);
            var photo = new PhotoInfoViewModel(kept.Date, true, kept.PhotoID.Value);
            Assert.Equal(8, photo.ImageSource.PixelWidth);
            Assert.Equal("snow", new PhotoEntryViewModel(kept).Note);
        }
    }
}
