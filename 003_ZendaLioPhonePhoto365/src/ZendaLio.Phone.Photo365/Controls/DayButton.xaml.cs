using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using ZendaLio.Framework;
using ZendaLio.Framework.Services;
using ZendaLio.Phone.Photo365.ViewModels;

namespace ZendaLio.Phone.Photo365.Controls
{
    public partial class DayButton
    {
        public DayButton()
        {
            InitializeComponent();
            // Navigation fires when any touch manipulation on the button completes, not only on a
            // tap.
            ManipulationCompleted += DayButton_ManipulationCompleted;
        }

        void DayButton_ManipulationCompleted(object sender, ManipulationCompletedEventArgs e)
        {
            var context = DataContext as PhotoInfoViewModel;

            // The date goes into the query in its default string form, so the photos page must
            // parse that same form.
            var nextPath = "/Views/PhotosView.xaml?date=" + context.Date;

            var navigationService = ServiceLocator.GetInstance<INavigationService>();
            navigationService.Navigate(new Uri(nextPath, UriKind.RelativeOrAbsolute));
        }
    }
}
