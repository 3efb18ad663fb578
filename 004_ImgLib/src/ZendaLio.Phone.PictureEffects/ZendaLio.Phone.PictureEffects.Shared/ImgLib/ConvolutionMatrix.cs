/*
 * A 3 by 3 kernel with the divisor and offset that ApplyConvolutionMatrix uses; a new one is all
 * zero, with Factor 1 and Offset 0.
 */
namespace ZendaLio.Phone.PictureEffects.ImgLib
{
    public class ConvolutionMatrix
    {
        public const int SIZE = 3;

        public double[,] Matrix = new double[SIZE, SIZE];
        public double Factor = 1;
        public double Offset;

        public void SetAll(double value)
        {
            for (int x = 0; x < SIZE; x++)
                for (int y = 0; y < SIZE; y++)
                    Matrix[x, y] = value;
        }
    }
}
