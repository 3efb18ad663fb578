using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Media.Imaging;
using Facebook;
using Microsoft.Phone.Controls;
using Xunit;
using ZendaLio.Phone.Photo;
using ZendaLio.Phone.Photo.ViewModels;
using ZendaLio.Phone.PictureEffects.ImgLib.Filters;

namespace ZendaLio.Tests
{
    public class PhotoEditorTests
    {
        private readonly App _app;

        public PhotoEditorTests()
        {
            // App statics are shared between tests, so each test resets them and starts from a 4x2
            // photo.
            _app = new App();
            _app.RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            App.OriginalPhoto = null;
            App.FacebookAccessToken = null;
            App.PhotoStream = Jpeg(4, 2);
        }

        internal static MemoryStream Jpeg(int width, int height)
        {
            var bitmap = new WriteableBitmap(width, height);
            for (int i = 0; i < bitmap.Pixels.Length; i++)
                bitmap.Pixels[i] = i % width < width / 2 ? unchecked((int)0xFF303030) : unchecked((int)0xFFD0D0D0);
            var stream = new MemoryStream();
            bitmap.SaveJpeg(stream, width, height, 0, 100);
            stream.Position = 0;
            return stream;
        }

        private static WriteableBitmap Decode(Stream stream)
        {
            var image = new BitmapImage();
            image.SetSource(stream);
            return new WriteableBitmap(image);
        }

        private static int[] Negative(int[] pixels)
        {
            // Inverts RGB and forces alpha opaque.
            return pixels.Select(p => unchecked((int)0xFF000000) | (~p & 0xFFFFFF)).ToArray();
        }

        private void CallAppHandler(string name)
        {
            // The App handlers are private, so they are invoked by reflection with (app, null).
            typeof(App).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_app, new object[] { _app, null });
        }

        [Fact]
        public void FilterPreviewedThenAcceptedStaysAndCancelledOneGoes()
        {
            var viewModel = new PhotoEditViewModel();
            int[] original = viewModel.VisiblePhotoSource.Pixels;

            viewModel.AddNegativeEffect();
            Assert.True(viewModel.IsFilterPreviewed);
            viewModel.AcceptFilter();
            viewModel.AddBrightnessEffect();
            viewModel.SliderValue = 100;
            // The brightness preview changes the pixels, and cancelling restores the accepted
            // negative.
            Assert.NotEqual(Negative(original), viewModel.VisiblePhotoSource.Pixels);
            viewModel.CancelFilter();

            Assert.IsType<Negative>(viewModel.Filters.Single());
            Assert.Equal(Negative(original), viewModel.VisiblePhotoSource.Pixels);
        }

        [Fact]
        public void RemovingAFilterAppliesTheOthersToTheOriginalAgain()
        {
            var viewModel = new PhotoEditViewModel();
            int[] original = viewModel.VisiblePhotoSource.Pixels;
            viewModel.AddNegativeEffect();
            viewModel.AcceptFilter();
            viewModel.RotateRight();

            // The remaining rotation is reapplied to the original, so the 4x2 photo becomes 2x4.
            // Its first row is the bottom-left pixel then the top-left one: original[4],
            // original[0].
            viewModel.RemoveFilter(viewModel.Filters[0]);

            WriteableBitmap photo = viewModel.VisiblePhotoSource;
            Assert.IsType<RotateRight>(viewModel.Filters.Single());
            Assert.Equal(new[] { 2, 4 }, new[] { photo.PixelWidth, photo.PixelHeight });
            Assert.Equal(new[] { original[4], original[0] }, photo.Pixels.Take(2));
        }

        [Fact]
        public void CropKeepsTheChosenFractionOfTheShownPhoto()
        {
            var viewModel = new PhotoEditViewModel();
            int[] original = viewModel.VisiblePhotoSource.Pixels;
            // The fractions apply to the shown 4x2 photo. This picks x 2-3 on row 1, which is
            // pixels 6 and 7.
            App.CropArea = new Rect(0.5, 0.5, 0.5, 0.5);

            viewModel.Crop();

            Assert.Equal(new[] { original[6], original[7] }, viewModel.VisiblePhotoSource.Pixels);
        }

        [Fact]
        public void SavedPhotoIsTheEditedPictureInThePicturesFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // Points the media library at a temp folder, so the saved file can be opened by path.
            Environment.SetEnvironmentVariable("WP_PICTURES_FOLDER", folder);
            var viewModel = new PhotoEditViewModel();
            viewModel.AddNegativeEffect();
            viewModel.AcceptFilter();

            viewModel.SavePhoto("edited.jpg");

            WriteableBitmap saved = Decode(File.OpenRead(Path.Combine(folder, "edited.jpg")));
            Assert.Equal(4, saved.PixelWidth);
            // Pixel 0 was dark and pixel 3 light. After the negative they swap, and the thresholds
            // allow for JPEG loss in the blue channel.
            Assert.True((saved.Pixels[0] & 0xFF) > 0xB0 && (saved.Pixels[3] & 0xFF) < 0x50);
        }

        [Fact]
        public void SharingSignsInFirstThenPostsThePhotoUnderItsName()
        {
            // The redirect to the login page needs a registered navigation service.
            ZendaLio.Framework.ServiceLocator.RegisterSingleton(typeof(ZendaLio.Framework.Services.INavigationService), null, typeof(ZendaLio.Framework.Services.NavigationServiceProxy));
            var viewModel = new PhotoEditViewModel();
            int posts = FacebookApp.Posted.Count;

            // Without a token, sharing only navigates to the login page and posts nothing.
            viewModel.ShareByFacebook("my photo");
            Assert.Equal("/Share/FBLoginPage.xaml", _app.RootFrame.Source.OriginalString);
            Assert.Equal(posts, FacebookApp.Posted.Count);

            App.FacebookAccessToken = "token";
            // The empty title still posts as "my photo", so the name from the first call is kept.
            viewModel.ShareByFacebook(string.Empty);

            var post = FacebookApp.Posted.Last();
            Assert.Equal("/me/photos", post.Key);
            Assert.Equal("token", post.Value["access_token"]);
            var media = (FacebookMediaObject)post.Value["source"];
            Assert.Equal("my photo", media.FileName);
            // A height of 2 confirms that the posted bytes are the 4x2 photo.
            Assert.Equal(2, Decode(new MemoryStream(media.GetValue())).PixelHeight);
        }

        [Fact]
        public void ReactivationRestoresThePhotoAndReopensTheEditor()
        {
            App.OriginalPhoto = new PhotoEditViewModel().VisiblePhotoSource;
            // Clearing the photo and flag between the two calls proves that activation reloads
            // them from storage.
            CallAppHandler("Application_Deactivated");
            App.OriginalPhoto = null;
            App.WasDeactivated = false;

            CallAppHandler("Application_Activated");

            Assert.True(App.WasDeactivated);
            Assert.Equal(4, new PhotoEditViewModel().VisiblePhotoSource.PixelWidth);
            // The saved file is removed so later tests do not restore it.
            IsolatedStorageFile.GetUserStoreForApplication().DeleteFile("temp/photo.jpg");
        }
    }
}
