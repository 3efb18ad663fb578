/*
 * Pushes each pixel's R, G and B away from or toward 127 by a gain taken from the Amount parameter
 * (default 25). Results are clamped to 0..255, and the method returns the same bitmap object it
 * received.
 */
using System;
using System.Linq;

namespace ZendaLio.Phone.PictureEffects.ImgLib.Filters
{
    /// <summary>
    /// 对比度
    /// </summary>
    public class Contrast :FilterBase,ImgFilter
    {
        public FilterParam contrast;
        public Contrast()
        {
            contrast = new FilterParam("Amount", 25);
        }

        public override string Name
        {
            get
            {
                return "对比度";
            }
        }

        public override ProcessingBitmap Apply(ProcessingBitmap src)
        {
            // The gain is four times FloatVal. With a gain of 2, a channel of 200 becomes 273 and
            // is clamped to 255, and a channel of 100 becomes 73.
            float cv = this.contrast.FloatVal() * 4;
            for (int i = 0; i < src.Length; i++)
            {
                RGB pixel = src.Pixels[i];

                float rf, gf, bf;

                rf = ((pixel.R - 127) * cv) + 127;
                gf = ((pixel.G - 127) * cv) + 127;
                bf = ((pixel.B - 127) * cv) + 127;

                // Clamping first keeps the byte cast in range; the cast then drops the fraction,
                // so 72.6 becomes 72.
                rf = System.Math.Max(System.Math.Min(rf, 255), 0);
                gf = System.Math.Max(System.Math.Min(gf, 255), 0);
                bf = System.Math.Max(System.Math.Min(bf, 255), 0);

                pixel.R = (byte)rf;
                pixel.G = (byte)gf;
                pixel.B = (byte)bf;
            }

            return src;
        }
    }
}
