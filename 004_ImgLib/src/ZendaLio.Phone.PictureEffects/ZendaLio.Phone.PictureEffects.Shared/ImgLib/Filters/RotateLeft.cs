/*
 * Rotates a bitmap 90° counter-clockwise into a new bitmap with width and height swapped.
 */
using System;

namespace ZendaLio.Phone.PictureEffects.ImgLib.Filters
{
    public class RotateLeft :FilterBase, ImgFilter
    {
        public override string Name
        {
            get
            {
                return "左旋转";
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
                    // Row-major indices, with 1-based i as the row and j as the column. For a
                    // source 3 wide and 2 tall, the top-left pixel goes to index 4, which is the
                    // bottom-left.
                    dst.Pixels[(src.Width - j) * src.Height+i-1]=src.Pixels[src.Width*(i-1) + j - 1];
                }
            }
            return dst;
        }
    }
}
