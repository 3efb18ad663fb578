/*
 * Pixel helpers for the filters. Clamp cuts a channel value into 0 to 255. ApplyConvolutionMatrix
 * builds a new bitmap from a 3 by 3 weighted sum around each pixel and leaves the source
 * unchanged.
 */
using System;

namespace ZendaLio.Phone.PictureEffects.ImgLib
{
    public static class ConvertLib
    {
        public static byte Clamp(double value)
        {
            // Values are cut to range and then truncated by the cast: 300 gives 255, -4 gives 0
            // and 12.9 gives 12.
            return (byte)Math.Max(0, Math.Min(255, value));
        }

        // Each pixel with its 3 by 3 neighbourhood, Matrix[x, y]; at the picture's edge the nearest pixels stand in for those outside.
        public static ProcessingBitmap ApplyConvolutionMatrix(ProcessingBitmap src, ConvolutionMatrix matrix)
        {
            ProcessingBitmap dst = new ProcessingBitmap(src.Width, src.Height);
            for (int y = 0; y < src.Height; y++)
            {
                for (int x = 0; x < src.Width; x++)
                {
                    double r = 0, g = 0, b = 0;
                    for (int i = 0; i < ConvolutionMatrix.SIZE; i++)
                    {
                        for (int j = 0; j < ConvolutionMatrix.SIZE; j++)
                        {
                            // i is the column offset plus one and j the row offset plus one, so
                            // Matrix[0, 1] weights the left neighbour and Matrix[1, 0] the one
                            // above.
                            int px = Math.Min(Math.Max(x + i - 1, 0), src.Width - 1);
                            int py = Math.Min(Math.Max(y + j - 1, 0), src.Height - 1);
                            RGB pixel = src.Pixels[py * src.Width + px];
                            r += pixel.R * matrix.Matrix[i, j];
                            g += pixel.G * matrix.Matrix[i, j];
                            b += pixel.B * matrix.Matrix[i, j];
                        }
                    }
                    // Each sum is divided by Factor, then Offset is added before clamping. For
                    // example, all weights 1 with Factor 9 averages the nine pixels.
                    dst.Pixels[y * src.Width + x] = new RGB(Clamp(r / matrix.Factor + matrix.Offset), Clamp(g / matrix.Factor + matrix.Offset), Clamp(b / matrix.Factor + matrix.Offset));
                }
            }
            return dst;
        }
    }
}
