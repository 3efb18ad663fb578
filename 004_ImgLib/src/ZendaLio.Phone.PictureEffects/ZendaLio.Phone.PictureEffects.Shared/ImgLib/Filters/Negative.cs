/*
 * Inverts each channel in place, each value v becoming 255 minus v. For example, (200, 100, 50)
 * gives (55, 155, 205), and applying the filter twice restores the picture.
 */
namespace ZendaLio.Phone.PictureEffects.ImgLib.Filters
{
    /// <summary>
    /// 底片
    /// </summary>
    public class Negative : FilterBase, ImgFilter
    {
        public override string Name
        {
            get { return "底片"; }
        }

        public override ProcessingBitmap Apply(ProcessingBitmap src)
        {
            foreach (RGB pixel in src.Pixels)
            {
                pixel.R = (byte)(255 - pixel.R);
                pixel.G = (byte)(255 - pixel.G);
                pixel.B = (byte)(255 - pixel.B);
            }
            return src;
        }
    }
}
