/*
 * Scales each channel's distance from the pixel's luma by amount/100, in place: 100 keeps the
 * picture, 0 gives gray, and values above 100 strengthen colour.
 */
namespace ZendaLio.Phone.PictureEffects.ImgLib.Filters
{
    /// <summary>
    /// 饱和度
    /// </summary>
    public class Saturation : FilterBase, ImgFilter
    {
        public FilterParam saturation;

        public Saturation()
        {
            saturation = new FilterParam("Amount", 100);
        }

        public override string Name
        {
            get { return "饱和度"; }
        }

        public override ProcessingBitmap Apply(ProcessingBitmap src)
        {
            float s = saturation.FloatVal();
            foreach (RGB pixel in src.Pixels)
            {
                // For example, with s = 0.5 and (200, 100, 50), gray is 124.2, so R = 124.2 + 75.8
                // × 0.5 = 162.1, stored as 162.
                double gray = (pixel.R * 299 + pixel.G * 587 + pixel.B * 114) / 1000.0;
                pixel.R = ConvertLib.Clamp(gray + (pixel.R - gray) * s);
                pixel.G = ConvertLib.Clamp(gray + (pixel.G - gray) * s);
                pixel.B = ConvertLib.Clamp(gray + (pixel.B - gray) * s);
            }
            return src;
        }
    }
}
