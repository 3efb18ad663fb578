using System;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using System.Xml.Serialization;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;
using ZendaLio.Phone.Photo;
using Microsoft.Xna.Framework.Media;

namespace ZendaLio.Phone.Photo
{
    public partial class MainPage : PhoneApplicationPage
    {
        private readonly PhotoChooserTask _photoChooserTask = new PhotoChooserTask();
        private readonly CameraCaptureTask _cameraCapture = new CameraCaptureTask();

        public MainPage()
        {
            InitializeComponent();

            DataContext = this;

            _photoChooserTask.Completed += photoChooserTask_Completed;
            _cameraCapture.Completed += photoChooserTask_Completed;
        }

        public bool IsLightTheme
        {
            get { return ZendaLio.Framework.SystemResources.PhoneTheme.IsLightTheme; }
        }

        public bool IsTrial
        {
            get { return ZendaLio.Framework.Services.License.LicenseInfo.IsTrial; }
        }

        private void btnTakePhoto_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                _cameraCapture.Show();
            }
            catch
            {
            }
        }

        private void btnLoadPhoto_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                _photoChooserTask.Show();
            }
            catch
            {
            }
        }

        private void photoChooserTask_Completed(object sender, PhotoResult e)
        {
            if (e.TaskResult == TaskResult.OK)
            {
                ZendaLio.Phone.Photo.App.PhotoStream = e.ChosenPhoto;
                this.NavigationService.Navigate(new Uri("/Views/PhotoEditView.xaml", UriKind.Relative));
            }
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            if (App.WasDeactivated)
            {
                this.NavigationService.Navigate(new Uri("/Views/PhotoEditView.xaml", UriKind.Relative));
                this.NavigationContext.QueryString.Clear();
                return;
            }
            try
            {
                var qs = this.NavigationContext.QueryString;
                if (qs.ContainsKey("token"))
                {
                    using (var lib = new MediaLibrary())
                    {
                        var picture = lib.GetPictureFromToken(qs["token"]);
                        ZendaLio.Phone.Photo.App.PhotoStream = picture.GetImage();
                    }
                    this.NavigationContext.QueryString.Clear();
                    this.NavigationService.Navigate(new Uri("/Views/PhotoEditView.xaml", UriKind.Relative));
                }
            }
            catch (Exception)
            {
            }
        }

        private void btnSettings_Click(object sender, RoutedEventArgs e)
        {
        }
        
        private void btnInfo_Click(object sender, RoutedEventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/Views/AboutView.xaml", UriKind.Relative));
        }

        private void btnBuy_Click(object sender, RoutedEventArgs e)
        {
            MarketplaceDetailTask marketplaceDetailTask = new MarketplaceDetailTask();
            marketplaceDetailTask.ContentIdentifier = null;

            marketplaceDetailTask.Show();
        }
    }
}
