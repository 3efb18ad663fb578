/*
 * Adds amount to each channel in place, clamped. The default 0 changes nothing, negative amounts
 * darken, and 50 lifts (240, 100, 0) to (255, 150, 50).
 */
namespace ZendaLio.Phone.PictureEffects.ImgLib.Filters
{
    /// <summary>
    /// 亮度
    /// </summary>
    public class Brightness : FilterBase, ImgFilter
    {
        public FilterParam amount;

        public Brightness()
        {
            amount = new FilterParam("Amount", 0);
        }

        public override string Name
        {
            get { return "亮度"; }
        }

        public override ProcessingBitmap Apply(ProcessingBitmap src)
        {
            foreach (RGB pixel in src.Pixels)
            {
                pixel.R = ConvertLib.Clamp(pixel.R + amount.value);
                pixel.G = ConvertLib.Clamp(pixel.G + amount.value);
                pixel.B = ConvertLib.Clamp(pixel.B + amount.value);
            }
            return src;
        }
    }
}
