/*
 * Rotates a bitmap 90° clockwise into a new bitmap with width and height swapped.
 */
using System;

namespace ZendaLio.Phone.PictureEffects.ImgLib.Filters
{
    public class RotateRight :FilterBase, ImgFilter
    {
        public override string Name
        {
            get
            {
                return "右旋转";
            }
        }

        public override ProcessingBitmap Apply(ProcessingBitmap src)
        {
            System.Int32 i, j;
            ProcessingBitmap dst = new ProcessingBitmap(src.Height, src.Width);
            for (i = 1; i <= src.Height; ++i)
            {
                for (j = 1; j <= src.Width; ++j)
                {
                    // Source row i-1 becomes destination column Height-i, and source column j-1
                    // becomes row j-1. For a source 2 tall, the top-left pixel goes to index 1,
                    // which is the top-right.
                    dst.Pixels[src.Height - i + (j - 1) * src.Height] = src.Pixels[src.Width * (i - 1) + j - 1];
                }
            }
            return dst;
        }
    }
}
