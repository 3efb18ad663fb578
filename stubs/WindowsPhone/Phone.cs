// Stand-in for the Windows Phone SDK: pages, the frame and its navigation, the phone's services and the toolkit's gestures. Navigation records where it goes; no page is created or shown.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Navigation;
using Microsoft.Phone.Shell;

namespace System.Windows.Navigation
{
    public delegate void NavigatedEventHandler(object sender, NavigationEventArgs e);

    public delegate void NavigationFailedEventHandler(object sender, NavigationFailedEventArgs e);

    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(Uri uri)
        {
            Uri = uri;
        }

        public Uri Uri { get; private set; }
    }

    public class NavigationFailedEventArgs : EventArgs
    {
        public Exception Exception { get; set; }

        public bool Handled { get; set; }
    }

    public class NavigationContext
    {
        public NavigationContext(Uri uri)
        {
            QueryString = new Dictionary<string, string>();
            string source = uri == null ? string.Empty : uri.OriginalString;
            if (source.IndexOf('?') < 0)
                return;
            foreach (string pair in source.Substring(source.IndexOf('?') + 1).Split('&'))
            {
                string[] parts = pair.Split(new[] { '=' }, 2);
                QueryString[Uri.UnescapeDataString(parts[0])] = parts.Length > 1 ? Uri.UnescapeDataString(parts[1]) : string.Empty;
            }
        }

        public IDictionary<string, string> QueryString { get; private set; }
    }

    public class NavigationService
    {
        private readonly Microsoft.Phone.Controls.PhoneApplicationFrame _frame;

        internal NavigationService(Microsoft.Phone.Controls.PhoneApplicationFrame frame)
        {
            _frame = frame;
        }

        public bool Navigate(Uri source)
        {
            return _frame.Navigate(source);
        }

        public void GoBack()
        {
            _frame.GoBack();
        }
    }
}

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationFrame : ContentControl
    {
        private readonly Stack<Uri> _backStack = new Stack<Uri>();

        public event NavigatedEventHandler Navigated;

        public event NavigationFailedEventHandler NavigationFailed;

        public Uri Source { get; private set; }

        /// <summary>
        /// Only records the URI, pushing the previous Source onto the back stack, and raises
        /// Navigated synchronously, then returns true; unlike Windows Phone, no page is created and
        /// the navigation is not asynchronous.
        /// </summary>
        public bool Navigate(Uri source)
        {
            if (Source != null)
                _backStack.Push(Source);
            Source = source;
            if (Navigated != null)
                Navigated(this, new NavigationEventArgs(source));
            return true;
        }

        public void GoBack()
        {
            Source = _backStack.Pop();
            if (Navigated != null)
                Navigated(this, new NavigationEventArgs(Source));
        }
    }

    public class PhoneApplicationPage : UserControl
    {
        private NavigationContext _context;

        public event EventHandler<CancelEventArgs> BackKeyPress;

        public IApplicationBar ApplicationBar { get; set; }

        private PhoneApplicationFrame Frame
        {
            get { return (PhoneApplicationFrame)Application.Current.RootVisual; }
        }

        public NavigationService NavigationService
        {
            get { return new NavigationService(Frame); }
        }

        public NavigationContext NavigationContext
        {
            // Parsed once, from the frame's Source at the time of first access, and kept, so later
            // navigations don't change it, whereas Windows Phone supplies the context of each
            // navigation to the page.
            get { return _context ?? (_context = new NavigationContext(Frame.Source)); }
        }

        protected virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        protected virtual void OnBackKeyPress(CancelEventArgs e)
        {
        }
    }

    public class Pivot : Selector
    {
    }

    public class WebBrowser : Control
    {
        public event EventHandler<NavigationEventArgs> Navigated;

        public bool IsScriptEnabled { get; set; }

        /// <summary>
        /// Loads nothing and raises Navigated at once with the given URI.
        /// </summary>
        public void Navigate(Uri uri)
        {
            if (Navigated != null)
                Navigated(this, new NavigationEventArgs(uri));
        }
    }

    public class GestureEventArgs : EventArgs
    {
        public object OriginalSource { get; set; }

        /// <summary>
        /// Always returns (0, 0), unlike the toolkit, which reports the touch position.
        /// </summary>
        public Point GetPosition(UIElement relativeTo)
        {
            return new Point();
        }
    }

    public class DragStartedGestureEventArgs : GestureEventArgs
    {
    }

    public class DragDeltaGestureEventArgs : GestureEventArgs
    {
        public double HorizontalChange { get; set; }

        public double VerticalChange { get; set; }
    }

    public class DragCompletedGestureEventArgs : GestureEventArgs
    {
    }

    public class PinchStartedGestureEventArgs : GestureEventArgs
    {
        public Point GetPosition(UIElement relativeTo, int index)
        {
            return new Point();
        }
    }

    public class PinchGestureEventArgs : PinchStartedGestureEventArgs
    {
    }
}

namespace Microsoft.Phone.Shell
{
    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }

    public class PhoneApplicationService
    {
        public event EventHandler<LaunchingEventArgs> Launching;

        public event EventHandler<ActivatedEventArgs> Activated;

        public event EventHandler<DeactivatedEventArgs> Deactivated;

        public event EventHandler<ClosingEventArgs> Closing;
    }

    public interface IApplicationBarMenuItem
    {
        event EventHandler Click;
    }

    public interface IApplicationBar
    {
        IList Buttons { get; }

        IList MenuItems { get; }
    }
}

namespace Microsoft.Phone.Marketplace
{
    public class LicenseInformation
    {
        internal static bool Purchased;

        /// <summary>
        /// Reports a trial until the internal Purchased flag is set, instead of asking the
        /// Marketplace for the license.
        /// </summary>
        public bool IsTrial()
        {
            return !Purchased;
        }
    }
}

namespace Microsoft.Devices
{
    public class VibrateController
    {
        public static readonly VibrateController Default = new VibrateController();

        /// <summary>
        /// Does nothing; the phone would vibrate for the duration.
        /// </summary>
        public void Start(TimeSpan duration)
        {
        }
    }
}

namespace Microsoft.Phone.Media
{
    internal class MediaNamespace
    {
    }
}
