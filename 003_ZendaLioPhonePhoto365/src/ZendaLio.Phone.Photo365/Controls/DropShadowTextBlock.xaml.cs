using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace ZendaLio.Phone.Photo365.Controls
{
    public partial class DropShadowTextBlock : UserControl
    {
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(DropShadowTextBlock), new PropertyMetadata(TextPropertyChanged));

        public double FontSize
        {
            get { return (double)GetValue(FontSizeProperty); }
            set { SetValue(FontSizeProperty, value); }
        }

        public static readonly DependencyProperty FontSizeProperty =
            DependencyProperty.Register("FontSize", typeof(double), typeof(DropShadowTextBlock), new PropertyMetadata(FontSizePropertyChanged));

        public string TextForeground
        {
            get { return (string)GetValue(TextForegroundProperty); }
            set { SetValue(TextForegroundProperty, value); }
        }

        public static readonly DependencyProperty TextForegroundProperty =
            DependencyProperty.Register("TextForeground", typeof(string), typeof(DropShadowTextBlock), new PropertyMetadata(TextForegroundPropertyChanged));

        private static void TextPropertyChanged(DependencyObject sender,
      DependencyPropertyChangedEventArgs e)
        {
            var shadowTextBlock = sender as DropShadowTextBlock;
            if (shadowTextBlock.tb1 != null)
            {
                shadowTextBlock.tb1.Text = Convert.ToString(e.NewValue);
            }
        }

        private static void FontSizePropertyChanged(DependencyObject sender,
      DependencyPropertyChangedEventArgs e)
        {
            var shadowTextBlock = sender as DropShadowTextBlock;
            if (shadowTextBlock.tb1 != null)
            {
                shadowTextBlock.tb1.FontSize = (double)e.NewValue;
            }
        }

        private static void TextForegroundPropertyChanged(DependencyObject sender,
          DependencyPropertyChangedEventArgs e)
        {
            var shadowTextBlock = sender as DropShadowTextBlock;
            if (shadowTextBlock.tb1 != null && e.NewValue != null)
            {
                var color = (string)e.NewValue;
                if (color.Length == 7)
                    color = "#FF" + color.Substring(1);
                var foregroundColor = new Color();

                byte alpha = (byte)(FromHex(color.Substring(1, 1)) * 16 + FromHex(color.Substring(2, 1)));
                byte red = (byte)(FromHex(color.Substring(3, 1)) * 16 + FromHex(color.Substring(4, 1)));
                byte green = (byte)(FromHex(color.Substring(5, 1)) * 16 + FromHex(color.Substring(6, 1)));
                byte blue = (byte)(FromHex(color.Substring(7, 1)) * 16 + FromHex(color.Substring(8, 1)));

                foregroundColor.A = alpha;
                foregroundColor.R = red;
                foregroundColor.G = green;
                foregroundColor.B = blue;

                shadowTextBlock.tb1.Foreground = new SolidColorBrush(foregroundColor);
            }
        }

        public DropShadowTextBlock()
        {
            InitializeComponent();
        }

        private static byte FromHex(string character)
        {
            switch (character.ToUpper())
            {
                case "A": return 10;
                case "B": return 11;
                case "C": return 12;
                case "D": return 13;
                case "E": return 14;
                case "F": return 15;
                default:
                    return Convert.ToByte(character);
            }
        }
    }
}
