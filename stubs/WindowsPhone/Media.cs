// Stand-in for the Windows Phone SDK: System.Windows.Media, its imaging (real JPEG and PNG through StbImageSharp and StbImageWriteSharp) and animation.
using System.IO;
using System.Windows.Controls;
using StbImageSharp;
using StbImageWriteSharp;

namespace System.Windows.Media
{
    public struct Color
    {
        public byte A { get; set; }

        public byte R { get; set; }

        public byte G { get; set; }

        public byte B { get; set; }

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color { A = a, R = r, G = g, B = b };
        }
    }

    public static class Colors
    {
        public static Color White
        {
            get { return Color.FromArgb(255, 255, 255, 255); }
        }
    }

    public class Brush : DependencyObject
    {
    }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }

    public class ImageSource : DependencyObject
    {
    }

    public class GeneralTransform : DependencyObject
    {
        /// <summary>
        /// Always returns the point unchanged, whatever the transform, unlike Silverlight, which
        /// maps it through the transform.
        /// </summary>
        public Point Transform(Point point)
        {
            return point;
        }
    }

    public class Transform : GeneralTransform
    {
    }

    public class TranslateTransform : Transform
    {
        public double X { get; set; }

        public double Y { get; set; }
    }

    public class RotateTransform : Transform
    {
        public double Angle { get; set; }

        public double CenterX { get; set; }

        public double CenterY { get; set; }
    }

    public static class VisualTreeHelper
    {
        /// <summary>
        /// Counts only a Panel's Children and a UserControl's single Content, and gives 0 for every
        /// other element, unlike Silverlight, which walks the full visual tree including template
        /// parts.
        /// </summary>
        public static int GetChildrenCount(DependencyObject reference)
        {
            Panel panel = reference as Panel;
            if (panel != null)
                return panel.Children.Count;
            UserControl control = reference as UserControl;
            return control != null && control.Content != null ? 1 : 0;
        }

        /// <summary>
        /// Anything that is neither a Panel nor a UserControl fails the cast and throws here, where
        /// Silverlight returns the visual child.
        /// </summary>
        public static DependencyObject GetChild(DependencyObject reference, int childIndex)
        {
            Panel panel = reference as Panel;
            return panel != null ? panel.Children[childIndex] : ((UserControl)reference).Content;
        }
    }
}

namespace System.Windows.Media.Imaging
{
    public abstract class BitmapSource : ImageSource
    {
        internal int[] Buffer = new int[0];

        public int PixelWidth { get; protected set; }

        public int PixelHeight { get; protected set; }

        public void SetSource(Stream streamSource)
        {
            // Decodes with StbImageSharp and packs each pixel as straight ARGB, with alpha in the
            // top byte and R, G, B below it; Silverlight's WriteableBitmap pixels are
            // premultiplied ARGB.
            ImageResult image = ImageResult.FromStream(streamSource, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            PixelWidth = image.Width;
            PixelHeight = image.Height;
            Buffer = new int[image.Width * image.Height];
            byte[] d = image.Data;
            for (int i = 0; i < Buffer.Length; i++)
                Buffer[i] = d[4 * i + 3] << 24 | d[4 * i] << 16 | d[4 * i + 1] << 8 | d[4 * i + 2];
        }
    }

    public class BitmapImage : BitmapSource
    {
        public BitmapImage()
        {
        }

        /// <summary>
        /// Only stores the URI and never loads the image, so PixelWidth, PixelHeight and the pixels
        /// stay empty, unlike Silverlight, which loads from UriSource.
        /// </summary>
        public BitmapImage(Uri uriSource)
        {
            UriSource = uriSource;
        }

        public Uri UriSource { get; set; }
    }

    public class WriteableBitmap : BitmapSource
    {
        public WriteableBitmap(int pixelWidth, int pixelHeight)
        {
            PixelWidth = pixelWidth;
            PixelHeight = pixelHeight;
            Buffer = new int[pixelWidth * pixelHeight];
        }

        public WriteableBitmap(BitmapSource source)
        {
            PixelWidth = source.PixelWidth;
            PixelHeight = source.PixelHeight;
            Buffer = (int[])source.Buffer.Clone();
        }

        public int[] Pixels
        {
            get { return Buffer; }
        }

        public void Invalidate()
        {
        }
    }

    public static class Extensions
    {
        /// <summary>
        /// Orientation is never read here; a size other than the bitmap's is reached by
        /// nearest-neighbour sampling before the RGB bytes go to StbImageWriteSharp.
        /// </summary>
        public static void SaveJpeg(this WriteableBitmap bitmap, Stream targetStream, int targetWidth, int targetHeight, int orientation, int quality)
        {
            WriteableBitmap target = bitmap;
            if (targetWidth != bitmap.PixelWidth || targetHeight != bitmap.PixelHeight)
            {
                target = new WriteableBitmap(targetWidth, targetHeight);
                for (int y = 0; y < targetHeight; y++)
                    for (int x = 0; x < targetWidth; x++)
                        target.Pixels[y * targetWidth + x] = bitmap.Pixels[y * bitmap.PixelHeight / targetHeight * bitmap.PixelWidth + x * bitmap.PixelWidth / targetWidth];
            }
            byte[] data = new byte[target.Pixels.Length * 3];
            for (int i = 0; i < target.Pixels.Length; i++)
            {
                data[3 * i] = (byte)(target.Pixels[i] >> 16);
                data[3 * i + 1] = (byte)(target.Pixels[i] >> 8);
                data[3 * i + 2] = (byte)target.Pixels[i];
            }
            new ImageWriter().WriteJpg(data, targetWidth, targetHeight, StbImageWriteSharp.ColorComponents.RedGreenBlue, targetStream, quality);
        }
    }
}

namespace System.Windows.Media.Animation
{
    public enum EasingMode { EaseOut, EaseIn, EaseInOut }

    public enum FillBehavior { HoldEnd, Stop }

    public interface IEasingFunction
    {
    }

    public class CubicEase : DependencyObject, IEasingFunction
    {
        public EasingMode EasingMode { get; set; }
    }

    public class Timeline : DependencyObject
    {
        public event EventHandler Completed;

        public Duration Duration { get; set; }

        public FillBehavior FillBehavior { get; set; }

        protected void OnCompleted()
        {
            if (Completed != null)
                Completed(this, EventArgs.Empty);
        }
    }

    public class DoubleAnimation : Timeline
    {
        public double? From { get; set; }

        public double? To { get; set; }

        public IEasingFunction EasingFunction { get; set; }
    }

    public class Storyboard : Timeline
    {
        private static readonly DependencyProperty TargetProperty = DependencyProperty.RegisterAttached("Target", typeof(DependencyObject), typeof(Storyboard), null);
        private static readonly DependencyProperty TargetPropertyProperty = DependencyProperty.RegisterAttached("TargetProperty", typeof(PropertyPath), typeof(Storyboard), null);

        /// <summary>
        /// Animates nothing and raises Completed at once on the caller's thread, unlike
        /// Silverlight, which runs the timeline for its Duration and raises Completed afterwards.
        /// </summary>
        public void Begin()
        {
            OnCompleted();
        }

        public static void SetTarget(Timeline timeline, DependencyObject target)
        {
            timeline.SetValue(TargetProperty, target);
        }

        public static void SetTargetProperty(Timeline element, PropertyPath path)
        {
            element.SetValue(TargetPropertyProperty, path);
        }
    }
}
