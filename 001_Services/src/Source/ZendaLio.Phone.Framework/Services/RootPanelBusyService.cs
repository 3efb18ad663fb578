using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using ZendaLio.Framework.Controls;

namespace ZendaLio.Framework.Services
{
    /// <summary>
    /// Shows a busy overlay as the last child of the given panel and removes it again, either at
    /// once or after a delay.
    /// </summary>
    public class RootPanelBusyService : IBusyService
    {
        private UIElement currentBusyElement = null;
        private Panel rootVisual;

        private bool _busyShown = false;

        public RootPanelBusyService(Panel rootVisualElement)
        {
            rootVisual = rootVisualElement;
        }

        public bool IsBusyShown
        {
            get
            {
                return _busyShown;
            }
        }


        public void ShowBusy(double milliSecondsToShow, string message = "Loading...")
        {
            ShowBusy(TimeSpan.FromMilliseconds(milliSecondsToShow), message);
        }

        public void ShowBusy(TimeSpan timeToShow, string message = "Loading...")
        {
            ShowBusy(message);
            
            ThreadPool.QueueUserWorkItem(delegate(Object time)
            {
                // Sleeps on a pool thread, not the UI thread. When it wakes, HideBusy removes
                // whatever overlay is current then, which may come from a later ShowBusy call.
                Thread.Sleep((TimeSpan)time);
                rootVisual.Dispatcher.BeginInvoke(delegate() { HideBusy(); });
            }, timeToShow);
        }


        public void ShowBusy(string message="Loading...")
        {
            _busyShown = true;
            UIElement busyElement = CreateBusyElement(message);
            
            try
            {
                if (rootVisual != null)
                {
                    // Drops the previous overlay first so repeated calls leave only one overlay in
                    // the panel.
                    if (currentBusyElement != null)
                        rootVisual.Children.Remove(currentBusyElement);
                    rootVisual.Children.Add(busyElement);
                }
            }
            catch
            {
                System.Diagnostics.Debug.WriteLine("Problem showing busy.");
            }

            // Assigned even when the panel is null or adding failed, so a later HideBusy still has
            // an element to remove.
            currentBusyElement = busyElement;
        }

        /// <summary>
        /// Hides the busy element after the provided number of milliseconds.
        /// </summary>
        /// <param name="milliseconds">The milliseconds.</param>
        public void HideBusy(double milliseconds)
        {
            HideBusy(TimeSpan.FromMilliseconds(milliseconds));
        }

        public void HideBusy(TimeSpan delay)
        {
            Panel root = rootVisual;
            ThreadPool.QueueUserWorkItem(delegate(Object arg)
            {
                Thread.Sleep(delay);
                ((Panel)arg).Dispatcher.BeginInvoke(HideBusy);
            }, root);
        }

        public void HideBusy()
        {
            try
            {
                if (rootVisual != null)
                {
                    var root = rootVisual;
                    // Copied into locals before the field is cleared, so the queued removal
                    // targets the element shown at this call even if ShowBusy replaces it first.
                    var busyElement = currentBusyElement;
                    currentBusyElement = null;

                    // Removal happens later on the dispatcher, so the overlay can still be visible
                    // when this method returns with IsBusyShown already false.
                    ThreadPool.QueueUserWorkItem(delegate(object obj)
                    {
                        root.Dispatcher.BeginInvoke(delegate()
                        {
                            root.Children.Remove(busyElement);
                        });
                    });
                }
            }
            catch
            {
                System.Diagnostics.Debug.WriteLine("Problem hiding busy.");
            }

            _busyShown = false;
        }

        private UIElement CreateBusyElement(string message = "Loading...")
        {
            Grid busyElement = new Grid();
            // Black with alpha 200 of 255, so the page shows dimly through.
            busyElement.Background = new SolidColorBrush(Color.FromArgb(200, 0, 0, 0));

            if (rootVisual is Grid)
            {
                Grid gr = rootVisual as Grid;
                int rows = 1;
                // One more than the defined count, so the overlay spans every row. With no
                // definitions this gives a span of 1.
                if(gr.RowDefinitions!=null)
                    rows = gr.RowDefinitions.Count+1;

                int columns = 1;
                if (gr.ColumnDefinitions != null)
                    columns = gr.ColumnDefinitions.Count + 1;

                Grid.SetRowSpan(busyElement, rows);
                Grid.SetColumnSpan(busyElement, columns);
            }



            Loady spinner = new Loady()
            {
                HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
                VerticalAlignment = System.Windows.VerticalAlignment.Center
            };

            busyElement.Children.Add(spinner);

            busyElement.Children.Add(new TextBlock()
                {
                    Text = message, 
                    Margin = new Thickness(0.0, 150.0, 0.0, 0.0),
                    FontSize = 30.0,
                    HorizontalAlignment=HorizontalAlignment.Center,
                    VerticalAlignment=VerticalAlignment.Center,
                    Foreground = new SolidColorBrush(Colors.White)
                });

            return busyElement;
        }


        public DoubleAnimation CreateAnimation(DependencyObject obj, DependencyProperty prop, double value, double milliseconds, EasingMode easing = EasingMode.EaseOut)
        {
            // Starts from the property's current value. This throws if that value cannot convert
            // to double.
            var currentval = Convert.ToDouble(obj.GetValue(prop));
            return CreateAnimation(obj, prop, value, currentval, milliseconds, easing);
        }

        public DoubleAnimation CreateAnimation(DependencyObject obj, DependencyProperty prop, double value, double from, double milliseconds, EasingMode easing = EasingMode.EaseOut)
        {
            var easeFunc = new CubicEase() { EasingMode = easing };

            var doubleanim = new DoubleAnimation()
            {
                Duration = new Duration(TimeSpan.FromMilliseconds(milliseconds)),
                From = from,
                To = value,
                FillBehavior = FillBehavior.HoldEnd,
                EasingFunction = easeFunc
            };

            Storyboard.SetTarget(doubleanim, obj);
            Storyboard.SetTargetProperty(doubleanim, new PropertyPath(prop));

            return doubleanim;
        }
    }
}
