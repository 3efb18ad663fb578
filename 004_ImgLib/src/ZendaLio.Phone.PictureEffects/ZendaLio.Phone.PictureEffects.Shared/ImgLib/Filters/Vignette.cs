/*
 * Darkens the bitmap in place by distance from its centre. Each pixel's factor is 1 minus
 * amount/100 times its squared distance from the centre, divided by the squared centre-to-corner
 * distance.
 */
using System;

namespace ZendaLio.Phone.PictureEffects.ImgLib.Filters
{
    /// <summary>
    /// 虚光
    /// </summary>
    public class Vignette : FilterBase, ImgFilter
    {
        public FilterParam amount;

        public Vignette()
        {
            amount = new FilterParam("Amount", 50);
        }

        public override string Name
        {
            get { return "虚光"; }
        }

        public override ProcessingBitmap Apply(ProcessingBitmap src)
        {
            double cx = (src.Width - 1) / 2.0, cy = (src.Height - 1) / 2.0;
            // The floor of 1 keeps a 1 by 1 bitmap, whose corner distance is 0, from dividing by
            // zero.
            double corner = Math.Max(cx * cx + cy * cy, 1);
            for (int y = 0; y < src.Height; y++)
            {
                for (int x = 0; x < src.Width; x++)
                {
                    // With the default 50, the centre keeps its colour and each corner is halved;
                    // amounts over 100 push the corners below 0, which clamps to black.
                    double factor = 1 - amount.FloatVal() * ((x - cx) * (x - cx) + (y - cy) * (y - cy)) / corner;
                    RGB pixel = src.Pixels[y * src.Width + x];
                    pixel.R = ConvertLib.Clamp(pixel.R * factor);
                    pixel.G = ConvertLib.Clamp(pixel.G * factor);
                    pixel.B = ConvertLib.Clamp(pixel.B * factor);
                }
            }
            return src;
        }
    }
}
