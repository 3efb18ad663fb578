/*
 * Drives a month view page. On the first load it creates the view model, fills the weekday headers
 * and queues a full data load; later loads only reload photos. A busy popup is shown before each
 * queued load and hidden by the completion callback handed to the view model, which also refreshes
 * the month labels. Capturing saves a scaled photo from the camera-enabled photo chooser, then
 * opens the photos view, and trial users are capped by saved photo count.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using ZendaLio.Framework.Services;
using ZendaLio.Framework.Services.BackgroundThreading;
using ZendaLio.Framework.Services.License;
using ZendaLio.Phone.Photo365.Resources;
using ZendaLio.Phone.Photo365.ViewModels;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;

namespace ZendaLio.Phone.Photo365
{
    public partial class MainPage : PhoneApplicationPage
    {
        #region Fields

        /// <summary>
        /// Created on the first Loaded together with DataContext; every later handler uses this
        /// same instance.
        /// </summary>
        private MainViewModel _viewModel;

        #endregion

        #region Constructors

        public MainPage()
        {
            InitializeComponent();
            Loaded += MainPage_Loaded;

            // Evaluated on each construction, so a new page instance shows the trial popup again
            // even after Continue hid it.
            trialPopup.Visibility = LicenseInfo.IsTrial ? Visibility.Visible : Visibility.Collapsed;
        }

        #endregion

        #region Events

        private void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
            BusyPopup.ShowBusy(LangResources.ApplicationLoading, this.LayoutRoot);
            // A null DataContext marks the first load; when Loaded fires again, the existing view
            // model is kept and only photos are reloaded.
            if (this.DataContext == null)
            {
                // OnLoadDataCompleted is the completion callback, and it is the only place in this
                // page where the busy popup is hidden.
                this.DataContext = _viewModel = new MainViewModel(OnLoadDataCompleted);
                SetLocalizedWeakDays();
                BackgroundExecutor.Enqueue(() => _viewModel.ReloadData());
            }
            else
            {
                BackgroundExecutor.Enqueue(() => _viewModel.ReloadPhotos());
            }
        }

        /// <summary>
        /// Month labels are set here rather than in the month handlers, so they change only after a
        /// load finishes.
        /// </summary>
        private void OnLoadDataCompleted()
        {
            SetLocalizedMonthNames();
            if (BusyPopup.IsBusyShown)
                BusyPopup.HideBusy();
        }


        /// <summary>
        /// Labels come from formatting fixed dates with "ddd", so they follow the current culture;
        /// if FirstDayInWeek is neither Monday nor Sunday, the headers are left unchanged.
        /// </summary>
        private void SetLocalizedWeakDays()
        {
            var sunday = new DateTime(2011, 09, 25);
            var monday = new DateTime(2011, 09, 19);
            var tuesday = new DateTime(2011, 09, 20);
            var wednesday = new DateTime(2011, 09, 21);
            var thursday = new DateTime(2011, 09, 22);
            var friday = new DateTime(2011, 09, 23);
            var saturday = new DateTime(2011, 09, 24);

            if (_viewModel.FirstDayInWeek == DayOfWeek.Monday)
            {
                txtFirst.Text = monday.ToString("ddd");
                txtSecond.Text = tuesday.ToString("ddd");
                txtThird.Text = wednesday.ToString("ddd");
                txtFourth.Text = thursday.ToString("ddd");
                txtFifth.Text = friday.ToString("ddd");
                txtSixth.Text = saturday.ToString("ddd");
                txtSeventh.Text = sunday.ToString("ddd");
            }
            else if (_viewModel.FirstDayInWeek == DayOfWeek.Sunday)
            {
                txtFirst.Text = sunday.ToString("ddd");
                txtSecond.Text = monday.ToString("ddd");
                txtThird.Text = tuesday.ToString("ddd");
                txtFourth.Text = wednesday.ToString("ddd");
                txtFifth.Text = thursday.ToString("ddd");
                txtSixth.Text = friday.ToString("ddd");
                txtSeventh.Text = saturday.ToString("ddd");
            }
        }

        private void SetLocalizedMonthNames()
        {
            // For a CurrentDate in January, the title shows January, the next button February and
            // the previous button December, because AddMonths carries across the year boundary.
            var date = _viewModel.CurrentDate;
            txtMonth.Text = date.ToString("MMMM");
            bntNextMonth.Content = date.AddMonths(1).ToString("MMMM");
            bntPreviousMonth.Content = date.AddMonths(-1).ToString("MMMM");
        }

        private void bntNextMonth_Click(object sender, RoutedEventArgs e)
        {
            BusyPopup.ShowBusy(LangResources.ApplicationLoading, this.LayoutRoot);
            // The month is moved before the reload is queued, so the queued reload runs against
            // the updated view model state.
            _viewModel.GoToNextMonth();
            BackgroundExecutor.Enqueue(() => _viewModel.ReloadPhotos());
        }

        private void bntPreviousMonth_Click(object sender, RoutedEventArgs e)
        {
            BusyPopup.ShowBusy(LangResources.ApplicationLoading, this.LayoutRoot);
            _viewModel.GoToPreviousMonth();
            BackgroundExecutor.Enqueue(() => _viewModel.ReloadPhotos());
        }

        private void txtMonth_ManipulationCompleted(object sender, System.Windows.Input.ManipulationCompletedEventArgs e)
        {
            BusyPopup.ShowBusy(LangResources.ApplicationLoading, this.LayoutRoot);
            // Unlike the month buttons, this queues a full ReloadData rather than only
            // ReloadPhotos.
            BackgroundExecutor.Enqueue(() => _viewModel.ReloadData());
        }

        private void btnCapture_Click(object sender, RoutedEventArgs e)
        {
            // In trial mode, once App.TotalSavedPhotos reaches 7 the chooser is not opened and
            // only the message is shown.
            if (LicenseInfo.IsTrial && App.TotalSavedPhotos >= 7)
            {
                MessageBox.Show(LangResources.TrialIsLimitedTo7Photos);
                return;
            }
            var cameraCapture = new PhotoChooserTask { ShowCamera = true };
            cameraCapture.Completed += cameraCapture_Completed;
            try
            {
                cameraCapture.Show();
            }
            catch
            {
            }
        }

        private void cameraCapture_Completed(object sender, PhotoResult e)
        {
            if (e.ChosenPhoto != null)
            {
                // The entry is stamped with the current time, and the image is scaled through
                // PhotosViewModel.ScaleImage before it is saved.
                var photoEntry = new PhotoEntryViewModel(DateTime.Now);

                var bitmap = new BitmapImage();
                bitmap.SetSource(e.ChosenPhoto);

                photoEntry.SetPhotoSource(PhotosViewModel.ScaleImage(new WriteableBitmap(bitmap)));
                photoEntry.SavePhoto();

                // The date part is DateTime.Now in its default culture-dependent string form,
                // followed by the showLast flag.
                string url = "/Views/PhotosView.xaml?date=" + DateTime.Now + "&showLast=true";
                NavigationService.Navigate(new Uri(url, UriKind.Relative));
            }
        }
        #endregion


        private void btnInfo_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/Views/AboutView.xaml", UriKind.Relative));
        }

        private void Buy_ManipulationCompleted(object sender, System.Windows.Input.ManipulationCompletedEventArgs e)
        {
            MarketplaceDetailTask marketplaceDetailTask = new MarketplaceDetailTask();
            marketplaceDetailTask.Show();
        }

        private void Continue_ManipulationCompleted(object sender, System.Windows.Input.ManipulationCompletedEventArgs e)
        {
            trialPopup.Visibility = Visibility.Collapsed;
        }
    }
}
