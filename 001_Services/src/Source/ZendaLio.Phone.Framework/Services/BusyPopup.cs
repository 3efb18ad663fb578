/*
 * Keeps one busy indicator for the whole app. Each ShowBusy hides any indicator still shown, then
 * builds a new RootPanelBusyService on the given panel. HideBusy hides the last one built.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

namespace ZendaLio.Framework.Services
{
    public static class BusyPopup
    {
        private static IBusyService _busyService;

        public static bool IsBusyShown
        {
            get { return _busyService != null && _busyService.IsBusyShown; }
        }

        public static void ShowBusy(string message, Panel rootPanel)
        {
            if (IsBusyShown)
                _busyService.HideBusy();
            _busyService = new RootPanelBusyService(rootPanel);
            _busyService.ShowBusy(message);
        }

        public static void ShowBusy(string message)
        {
            // Uses the current page's content; if that content is not a Panel, null is passed on.
            var page = (PhoneApplicationPage)((PhoneApplicationFrame)Application.Current.RootVisual).Content;
            ShowBusy(message, page.Content as Panel);
        }

        public static void HideBusy()
        {
            if (_busyService != null)
                _busyService.HideBusy();
        }
    }
}
