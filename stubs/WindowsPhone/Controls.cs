// Stand-in for the Windows Phone SDK: Silverlight's controls. Panels keep their children and Grid its definitions and attached cells; nothing is drawn.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public class SelectionChangedEventArgs : RoutedEventArgs
    {
    }

    public class UIElementCollection : Collection<UIElement>
    {
    }

    public class Control : FrameworkElement
    {
        public double FontSize { get; set; }
    }

    public class ContentControl : Control
    {
        public object Content { get; set; }
    }

    public class UserControl : Control
    {
        public UIElement Content { get; set; }
    }

    public class Button : ButtonBase
    {
    }

    public class TextBox : Control
    {
        public string Text { get; set; }

        /// <summary>
        /// Always true in this stub, whereas Silverlight returns false when focus could not be set.
        /// </summary>
        public bool Focus()
        {
            return true;
        }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }

        public double FontSize { get; set; }

        public Brush Foreground { get; set; }
    }

    public class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }
    }

    public class ProgressBar : Control
    {
        public bool IsIndeterminate { get; set; }
    }

    public class ItemsControl : Control
    {
        public ItemsControl()
        {
            Items = new List<object>();
        }

        public IList<object> Items { get; private set; }
    }

    public class Border : FrameworkElement
    {
    }

    public class Panel : FrameworkElement
    {
        public Panel()
        {
            Children = new UIElementCollection();
        }

        public UIElementCollection Children { get; private set; }

        public Brush Background { get; set; }
    }

    public class StackPanel : Panel
    {
    }

    public class RowDefinition
    {
    }

    public class ColumnDefinition
    {
    }

    public class Grid : Panel
    {
        public static readonly DependencyProperty RowSpanProperty = DependencyProperty.RegisterAttached("RowSpan", typeof(int), typeof(Grid), new PropertyMetadata(1));
        public static readonly DependencyProperty ColumnSpanProperty = DependencyProperty.RegisterAttached("ColumnSpan", typeof(int), typeof(Grid), new PropertyMetadata(1));

        public Grid()
        {
            RowDefinitions = new List<RowDefinition>();
            ColumnDefinitions = new List<ColumnDefinition>();
        }

        public List<RowDefinition> RowDefinitions { get; private set; }

        public List<ColumnDefinition> ColumnDefinitions { get; private set; }

        public static int GetRowSpan(FrameworkElement element)
        {
            return (int)element.GetValue(RowSpanProperty);
        }

        public static void SetRowSpan(FrameworkElement element, int value)
        {
            element.SetValue(RowSpanProperty, value);
        }

        public static int GetColumnSpan(FrameworkElement element)
        {
            return (int)element.GetValue(ColumnSpanProperty);
        }

        public static void SetColumnSpan(FrameworkElement element, int value)
        {
            element.SetValue(ColumnSpanProperty, value);
        }
    }
}

namespace System.Windows.Controls.Primitives
{
    using System.Windows.Controls;

    public class ButtonBase : ContentControl
    {
        /// <summary>
        /// Never raised in this stub, unlike Silverlight, where a tap or click on the button raises
        /// it.
        /// </summary>
        public event RoutedEventHandler Click;
    }

    public class Selector : ItemsControl
    {
        public event SelectionChangedEventHandler SelectionChanged;

        public object SelectedItem { get; set; }

        /// <summary>
        /// A plain property in this stub: setting it neither updates SelectedItem nor raises
        /// SelectionChanged, as Silverlight does.
        /// </summary>
        public int SelectedIndex { get; set; }
    }
}
