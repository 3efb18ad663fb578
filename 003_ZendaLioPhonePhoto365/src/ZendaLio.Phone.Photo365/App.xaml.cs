/*
 * Sets up the phone app. The constructor builds the root frame, which becomes the root visual only
 * after its first navigation. Launching and reactivation both register the repository and
 * navigation services with ServiceLocator. Two static properties carry the Facebook token and a
 * return flag between pages, and TotalSavedPhotos counts the entries that have a photo.
 */
using System.Linq;
using System.Windows;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using ZendaLio.Framework;
using ZendaLio.Framework.Services;
using ZendaLio.Phone.Photo365.DataModel.Repositories;

namespace ZendaLio.Phone.Photo365
{
    public partial class App : Application
    {
        public PhoneApplicationFrame RootFrame { get; private set; }
        public static string FacebookAccessToken { get; set; }
        public static bool NavigatingFromFacebook { get; set; }
        private bool phoneApplicationInitialized = false;

        public static int TotalSavedPhotos
        {
            // Reads every entry from the database on each get, so each read costs a full query;
            // entries with a null PhotoID are not counted.
            get { return ServiceLocator.GetInstance<IPhotoEntryRepository>().GetAll().Count(e => e.PhotoID.HasValue); }
        }

        public App()
        {
            InitializeComponent();
            InitializePhoneApplication();
        }

        // Code to execute when the application is launching (eg, from Start)
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
            RegisterServices();
        }

        // Code to execute when the application is activated (brought to foreground)
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
            // Activation can follow a restart of the process, in which static registrations are
            // lost; registering again only overwrites the same entries.
            RegisterServices();
        }

        private void RegisterServices()
        {
            ServiceLocator.RegisterSingleton(typeof(IPhotoEntryRepository), null, typeof(PhotoEntryRepository));
            ServiceLocator.RegisterSingleton(typeof(INavigationService), null, typeof(NavigationServiceProxy));
        }

        #region Phone application initialization

        // Do not add any additional code to this method
        private void InitializePhoneApplication()
        {
            // A second call would build a second frame and attach the handler twice.
            if (phoneApplicationInitialized)
                return;

            RootFrame = new PhoneApplicationFrame();
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            phoneApplicationInitialized = true;
        }

        // Do not add any additional code to this method
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // The handler detaches itself, so the root visual is set once, on the first
            // navigation.
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        #endregion
    }
}
