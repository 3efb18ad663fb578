using System;
using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using ZendaLio.Phone.Photo.Resources;
using System.Windows.Media.Imaging;
using System.IO;
using System.IO.IsolatedStorage;
using ZendaLio.Framework.Services;
using ZendaLio.Framework;
using ZendaLio.Framework.Utils;
using Microsoft.Phone.Tasks;

namespace ZendaLio.Phone.Photo
{
    public partial class App : Application
    {
		public static WriteableBitmap OriginalPhoto;
        public static bool WasDeactivated = false;
        public PhoneApplicationFrame RootFrame { get; private set; }
        public static Stream PhotoStream { get; set; }
        public static WriteableBitmap PhotoToCrop { get; set; }
        public static System.Windows.Rect CropArea { get; set; }
        public static bool NavigatingFromCrop { get; set; }
        public static bool NavigatingFromFacebook { get; set; }
        public static string FacebookAccessToken { get; set; }
        private bool phoneApplicationInitialized = false;

        public App()
        {
            UnhandledException += Application_UnhandledException;

            if (Debugger.IsAttached)
            {
                Application.Current.Host.Settings.EnableFrameRateCounter = true;
            }

            InitializeComponent();
            InitializePhoneApplication();
        }

        // Code to execute when the application is launching (eg, from Start)
        // This code will not execute when the application is reactivated
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
            RegisterServices();
        }

        // Code to execute when the application is activated (brought to foreground)
        // This code will not execute when the application is first launched
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
            // Try to restore state if navigating back
            INavigationService nav = ServiceLocator.GetInstance<INavigationService>();
            if (nav==null)
            {
                //This is handler workaround for WP7 devices
                //Sometimes Launching event is not called because WP7 launch app for sevice Tombstoned State
                RegisterServices();
            }

            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (store.FileExists("temp/photo.jpg"))
                {
                    WasDeactivated = true;
                    using (var isoStream = store.OpenFile("temp/photo.jpg", FileMode.Open))
                    {
						BitmapImage bmp = new BitmapImage();
						bmp.SetSource(isoStream);

						OriginalPhoto = new WriteableBitmap(bmp);

						PhotoStream = new MemoryStream();
						OriginalPhoto.SaveJpeg(PhotoStream, OriginalPhoto.PixelWidth, OriginalPhoto.PixelHeight, 0, 100);                        
                    }
                }
            }
        }

        private void RegisterServices()
        {
            ServiceLocator.RegisterSingleton(typeof(INavigationService), null, typeof(NavigationServiceProxy));
        }

        // Code to execute when the application is deactivated (sent to background)
        // This code will not execute when the application is closing
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
            if (OriginalPhoto != null)
            {
                using (var store = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    if (!store.DirectoryExists("temp"))
                    {
                        store.CreateDirectory("temp");
                    }
                    else
                    {
                        if (store.FileExists("temp/photo.jpg"))
                        {
                            store.DeleteFile("temp/photo.jpg");
                        }
                    }

                    using (var isoStream = store.CreateFile("temp/photo.jpg"))
                    {
                        OriginalPhoto.SaveJpeg(isoStream, OriginalPhoto.PixelWidth, OriginalPhoto.PixelHeight, 0, 100);
                    }
                }
            }
        }

        // Code to execute when the application is closing (eg, user hit Back)
        // This code will not execute when the application is deactivated
        private void Application_Closing(object sender, ClosingEventArgs e)
        {
        }

        // Code to execute if a navigation fails
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                // A navigation has failed; break into the debugger
                Debugger.Break();
            }
            else
            {
                OnAnyError(e.Exception);
            }

            e.Handled = true;
        }

        // Code to execute on Unhandled Exceptions
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                // An unhandled exception has occurred; break into the debugger
                Debugger.Break();
            }
            else
            {
                OnAnyError(e.ExceptionObject);
            }

            e.Handled = true;
        }

        #region Phone application initialization

        // Do not add any additional code to this method
        private void InitializePhoneApplication()
        {
            if (phoneApplicationInitialized)
                return;

            // Create the frame but don't set it as RootVisual yet; this allows the splash
            // screen to remain active until the application is ready to render.
            RootFrame = new PhoneApplicationFrame();
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // Handle navigation failures
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            phoneApplicationInitialized = true;
        }

        // Do not add any additional code to this method
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // Set the root visual to allow the application to render
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // Remove this handler since it is no longer needed
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        #endregion

        private void OnAnyError(Exception e)
        {
            if (MessageBox.Show("将此错误的详细信息发送给开发者?这样,他们可以修复它,让它不再次发生.修正后我会发送邮件通知你.", "程序错误", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                EmailComposeTask email = new EmailComposeTask();
                email.To = "support@photoapp.example";
                email.Subject = "An error in " + WmAppHelper.GetApplicationTitle() + " " + WmAppHelper.GetVersion();
                email.Body = e.ToString();
                email.Show();
            }
        }
    }
}
