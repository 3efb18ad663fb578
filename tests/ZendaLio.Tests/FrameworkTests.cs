using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Media;
using Xunit;
using ZendaLio.Framework;
using ZendaLio.Framework.Controls;
using ZendaLio.Framework.Services;

namespace ZendaLio.Tests
{
    public class FrameworkTests
    {
        /// <summary>
        /// Polls every 10 ms for up to 5 s, then asserts once more, so a condition that turns true
        /// late still passes. Overlay removal can lag behind HideBusy, while IsBusyShown drops at
        /// once.
        /// </summary>
        internal static void WaitFor(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < 5000)
                Thread.Sleep(10);
            Assert.True(condition());
        }

        private static Grid RootGrid()
        {
            var root = new Grid();
            // The overlay spans are asserted below as a fixed 3 by 2, not derived from this grid's
            // two rows and one column.
            root.RowDefinitions.Add(new RowDefinition());
            root.RowDefinitions.Add(new RowDefinition());
            root.ColumnDefinitions.Add(new ColumnDefinition());
            return root;
        }

        [Fact]
        public void BusyOverlayCoversTheRootPanelUntilHidden()
        {
            Grid root = RootGrid();

            BusyPopup.ShowBusy("Loading photos", root);

            var overlay = (Grid)root.Children.Single();
            Assert.True(BusyPopup.IsBusyShown);
            Assert.Equal(200, ((SolidColorBrush)overlay.Background).Color.A);
            Assert.Equal(new[] { 3, 2 }, new[] { Grid.GetRowSpan(overlay), Grid.GetColumnSpan(overlay) });
            Assert.IsType<Loady>(overlay.Children[0]);
            Assert.Equal("Loading photos", ((TextBlock)overlay.Children[1]).Text);

            BusyPopup.HideBusy();

            Assert.False(BusyPopup.IsBusyShown);
            WaitFor(() => root.Children.Count == 0);

            // Two shows followed by a single hide still empty the panel, so shows do not stack.
            BusyPopup.ShowBusy("Loading photos", root);
            BusyPopup.ShowBusy("Loading photos", root);
            BusyPopup.HideBusy();
            WaitFor(() => root.Children.Count == 0);
        }

        private static string Message(Grid root)
        {
            return ((TextBlock)((Grid)root.Children.Single()).Children[1]).Text;
        }

        [Fact]
        public void ShowingBusyAgainReplacesTheOverlayEvenRightAfterHiding()
        {
            Grid root = RootGrid();
            var service = new RootPanelBusyService(root);

            service.ShowBusy("One");
            service.ShowBusy("Two");
            Assert.Equal("Two", Message(root));

            // A show right after a hide must outlive the pending removal. The sleep gives a late
            // removal time to act.
            service.HideBusy();
            service.ShowBusy("Three");
            WaitFor(() => root.Children.Count == 1);
            Thread.Sleep(100);
            Assert.Equal("Three", Message(root));
            service.HideBusy();
            WaitFor(() => root.Children.Count == 0);
        }

        [Fact]
        public void TimedBusyOverlayHidesAfterItsDelay()
        {
            Grid root = RootGrid();
            var service = new RootPanelBusyService(root);

            service.ShowBusy(TimeSpan.FromMilliseconds(100), "Wait");
            Assert.Single(root.Children);
            WaitFor(() => root.Children.Count == 0 && !service.IsBusyShown);

            service.ShowBusy("Again");
            // A delayed hide also ends with the panel empty and IsBusyShown false.
            service.HideBusy(50);
            WaitFor(() => root.Children.Count == 0 && !service.IsBusyShown);
        }

        private interface IUnregistered
        {
        }

        [Fact]
        public void ServiceLocatorGivesOneInstancePerRegisteredTypeAndNullOtherwise()
        {
            // Registration must come before GetInstance. An unregistered type yields null rather
            // than throwing.
            ServiceLocator.RegisterSingleton(typeof(INavigationService), null, typeof(NavigationServiceProxy));

            Assert.Null(ServiceLocator.GetInstance<IUnregistered>());
            Assert.Same(ServiceLocator.GetInstance<INavigationService>(), ServiceLocator.GetInstance<INavigationService>());
        }
    }
}
