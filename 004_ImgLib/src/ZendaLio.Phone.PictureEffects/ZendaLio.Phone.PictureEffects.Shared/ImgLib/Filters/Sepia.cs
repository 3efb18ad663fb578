/*
 * Maps each pixel in place through fixed sepia weights, each new channel a mix of the old three.
 */
namespace ZendaLio.Phone.PictureEffects.ImgLib.Filters
{
    /// <summary>
    /// 怀旧
    /// </summary>
    public class Sepia : FilterBase, ImgFilter
    {
        public override string Name
        {
            get { return "怀旧"; }
        }

        public override ProcessingBitmap Apply(ProcessingBitmap src)
        {
            foreach (RGB pixel in src.Pixels)
            {
                int r = pixel.R, g = pixel.G, b = pixel.B;
                // The originals are copied first so that G and B use the unchanged R. White (255,
                // 255, 255) gives (255, 255, 238) after clamping and truncation.
                pixel.R = ConvertLib.Clamp(r * 0.393 + g * 0.769 + b * 0.189);
                pixel.G = ConvertLib.Clamp(r * 0.349 + g * 0.686 + b * 0.168);
                pixel.B = ConvertLib.Clamp(r * 0.272 + g * 0.534 + b * 0.131);
            }
            return src;
        }
    }
}
