using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using ZendaLio.Phone.Photo365.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace ZendaLio.Phone.Photo365.UI
{
    /// <summary>
    /// Adds Tactile Feedback to specific controls 
    /// </summary>
    public class TactileFeedbackEffect : DependencyObject
    {
        // List of assignable types that will get Tactile Feedback
        public static List<Type> TactileFeedbackItems { get; private set; }

        /// <summary>
        /// Setting this true hooks feedback only after the element's first Loaded; setting it false
        /// detaches at once.
        /// </summary>
        public static readonly DependencyProperty IsTactileFeedbackEnabledProperty =
            DependencyProperty.RegisterAttached(
                "IsTactileFeedbackEnabled", typeof(bool), typeof(TactileFeedbackEffect),
                new PropertyMetadata(new PropertyChangedCallback(OnIsTactileFeedbackEnabledChanged)));
        /// <summary>
        /// Checked on both attach and detach, so it must hold the same value at both for a handler
        /// to be removed.
        /// </summary>
        public static readonly DependencyProperty SuppressTactileFeedbackProperty =
            DependencyProperty.RegisterAttached(
                "SuppressTactileFeedback", typeof(bool), typeof(TactileFeedbackEffect),
                new PropertyMetadata(false));

        #region constructor
        /// <summary>
        /// Matching uses IsAssignableFrom, so subclasses count. Only these four types have handlers
        /// wired below; a type added to the list matches but gets nothing attached.
        /// </summary>
        static TactileFeedbackEffect()
        {
            //types that will receive tactile feedback
            TactileFeedbackItems = new List<Type>
            {
                {typeof (ButtonBase)},
                {typeof (PhoneApplicationPage)},
                {typeof (Selector)},
                {typeof (DayButton)}
            };
        }

        /// <summary>
        /// Only the static attached-property members are used; no instance is ever made.
        /// </summary>
        private TactileFeedbackEffect()
        {
        }
        #endregion

        #region attached property handling
        public static bool GetIsTactileFeedbackEnabled(DependencyObject source)
        {
            return (bool)source.GetValue(IsTactileFeedbackEnabledProperty);
        }
        public static void SetIsTactileFeedbackEnabled(DependencyObject source, bool value)
        {
            source.SetValue(IsTactileFeedbackEnabledProperty, value);
        }


        public static bool GetSuppressTactileFeedback(DependencyObject source)
        {
            return (bool)source.GetValue(SuppressTactileFeedbackProperty);
        }
        public static void SetSuppressTactileFeedback(DependencyObject source, bool value)
        {
            source.SetValue(SuppressTactileFeedbackProperty, value);
        }

        #endregion
        private static void OnIsTactileFeedbackEnabledChanged(DependencyObject target,
                                                              DependencyPropertyChangedEventArgs args)
        {
            // Attaching needs Loaded and a visual-tree walk, which only FrameworkElement offers.
            if (!(target is FrameworkElement)) return;
            if ((bool) args.NewValue)
            {
                // Declared before it is assigned so the lambda can unsubscribe itself and run on
                // the first Loaded only.
                RoutedEventHandler loaded = null;
                loaded = (s, e) =>
                {
                    var senderDo = s as DependencyObject;
                    (senderDo as FrameworkElement).Loaded -= loaded;
                    // Waits for Loaded so the visual tree walked below has been built.
                    TryAttachFeedback(senderDo);
                    // Children can appear after load, so each layout pass detaches and then
                    // reattaches. The detach first keeps every handler at a single subscription.
                    // This handler is never removed; once the property is false, the check below
                    // stops reattaching.
                    if (senderDo is FrameworkElement)
                        (senderDo as FrameworkElement).LayoutUpdated += (s2, e2) =>
                        {
                            TryDetachFeedback(senderDo);
                            if (GetIsTactileFeedbackEnabled(senderDo))
                                TryAttachFeedback(senderDo);
                        };
                };
                (target as FrameworkElement).Loaded += loaded;
            }
            else
            {
                TryDetachFeedback(target);
            }
        }

        #region attach detach to controls
        /// <summary>
        /// A child that matches several list entries is subscribed once per match, and detach
        /// removes the same number.
        /// </summary>
        static void TryAttachFeedback(DependencyObject target)
        {
            foreach (var child in ((FrameworkElement) target).GetSelfAndChildren())
            {
                foreach (var item in TactileFeedbackItems)
                {
                    if (item.IsAssignableFrom(child.GetType()) &&
                        !(bool)child.GetValue(SuppressTactileFeedbackProperty))
                    {
                        if (child is ButtonBase)
                        {
                            (child as ButtonBase).Click += TactileFeedbackEffectClick;
                        }
                        if (child is PhoneApplicationPage)
                        {
                            var page = child as PhoneApplicationPage;
                            if (page.ApplicationBar != null)
                            {
                                // Either collection may be null; an empty list lets both loops run
                                // unchanged.
                                var buttons = page.ApplicationBar.Buttons ?? (new List<IApplicationBarMenuItem>());
                                // Application bar items are not in the visual tree, so they are
                                // reached only through their page.
                                foreach (IApplicationBarMenuItem button in buttons)
                                {
                                    button.Click += TactileFeedbackEffectApplicationBarClick;
                                }
                                var menus = page.ApplicationBar.MenuItems ?? (new List<IApplicationBarMenuItem>());
                                foreach (IApplicationBarMenuItem button in menus)
                                {
                                    button.Click += TactileFeedbackEffectApplicationBarClick;
                                }
                            }
                        }

                        if (child is Selector)
                        {
                            (child as Selector).SelectionChanged += TactileFeedbackEffectSelectionChanged;
                        }

                        // DayButton is hooked on ManipulationCompleted rather than Click. The
                        // RoutedEventArgs handler fits because the manipulation args derive from
                        // it.
                        if (child is DayButton)
                        {
                            (child as DayButton).ManipulationCompleted += TactileFeedbackEffectClick;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Must mirror TryAttachFeedback condition for condition, or handlers are left behind or
        /// doubled.
        /// </summary>
        static void TryDetachFeedback(DependencyObject target)
        {
            foreach (var child in (target as FrameworkElement).GetSelfAndChildren())
            {
                foreach (var item in TactileFeedbackItems)
                {
                    if (item.IsAssignableFrom(child.GetType()) && !(bool)child.GetValue(SuppressTactileFeedbackProperty))
                    {
                        if (child is ButtonBase)
                        {
                            (child as ButtonBase).Click -= TactileFeedbackEffectClick;
                        }
                        if (child is PhoneApplicationPage)
                        {
                            var page = child as PhoneApplicationPage;
                            if (page.ApplicationBar != null)
                            {
                                var buttons = page.ApplicationBar.Buttons ?? (new List<IApplicationBarMenuItem>());
                                foreach (IApplicationBarMenuItem button in buttons)
                                {
                                    button.Click -= TactileFeedbackEffectApplicationBarClick;
                                }
                                var menus = page.ApplicationBar.MenuItems ?? (new List<IApplicationBarMenuItem>());
                                foreach (IApplicationBarMenuItem button in menus)
                                {
                                    button.Click -= TactileFeedbackEffectApplicationBarClick;
                                }
                            }
                        }
                        if (child is Selector)
                        {
                            (child as Selector).SelectionChanged -= TactileFeedbackEffectSelectionChanged;
                        }

                        if (child is DayButton)
                        {
                            (child as DayButton).ManipulationCompleted -= TactileFeedbackEffectClick;
                        }
                    }
                }
            }
        }
        #endregion
         
        #region Event handler for the tactile event handling

        /// <summary>
        /// Selection changes made from code also vibrate.
        /// </summary>
        private static void TactileFeedbackEffectSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GiveTactileFeedback();
        }

        private static void TactileFeedbackEffectApplicationBarClick(object sender, EventArgs e)
        {
            GiveTactileFeedback();
        }

        private static void TactileFeedbackEffectClick(object sender, RoutedEventArgs e)
        {
            GiveTactileFeedback();
        }
        #endregion

        /// <summary>
        /// This is for you to use if you want to add tactilefeedback to a control or event 
        /// that is not normally enabled for tactile feedback
        /// </summary>
        public static void GiveTactileFeedback()
        {
            //Windows Phone Mango tactile feedback
            var vib = Microsoft.Devices.VibrateController.Default;
            // A 25 ms pulse for every hooked event.
            vib.Start(TimeSpan.FromMilliseconds(25));
        }



    }
}
