/*
 * Turns the bitmap gray in place, using integer luma weights in thousandths.
 */
namespace ZendaLio.Phone.PictureEffects.ImgLib.Filters
{
    /// <summary>
    /// 黑白
    /// </summary>
    public class BlackAndWhite : FilterBase, ImgFilter
    {
        public override string Name
        {
            get { return "黑白"; }
        }

        public override ProcessingBitmap Apply(ProcessingBitmap src)
        {
            foreach (RGB pixel in src.Pixels)
            {
                // For example, (200, 100, 50) gives (59800 + 58700 + 5700) / 1000 = 124. The
                // weights sum to 1000, so the result never exceeds 255.
                byte gray = (byte)((pixel.R * 299 + pixel.G * 587 + pixel.B * 114) / 1000);
                pixel.R = gray;
                pixel.G = gray;
                pixel.B = gray;
            }
            return src;
        }
    }
}
