/*
 * Finds edges by passing a 3×3 kernel to ConvertLib.ApplyConvolutionMatrix, with factor 1. The
 * centre weight is peakValue and all eight neighbours are -1.
 */
namespace ZendaLio.Phone.PictureEffects.ImgLib.Filters
{
    /// <summary>
    /// 边缘反色
    /// </summary>
    public class EdgeDetection :FilterBase,ImgFilter
    {
        private double peakValue = 8;
        private double offset;
        public override string Name
        {
            get 
            {
                return "边缘反色";
            }
        }

        public override ProcessingBitmap Apply(ProcessingBitmap src)
        {
            ConvolutionMatrix matrix = new ConvolutionMatrix();
            matrix.Matrix[0, 0] = -1;
            matrix.Matrix[1, 0] = -1;
            matrix.Matrix[2, 0] = -1;
            matrix.Matrix[0, 1] = -1;
            // With the default peak of 8 the nine weights sum to 0, so a uniform area gives a
            // weighted sum of 0 before the offset is added.
            matrix.Matrix[1, 1] = peakValue;
            matrix.Matrix[2, 1] = -1;
            matrix.Matrix[0, 2] = -1;
            matrix.Matrix[1, 2] = -1;
            matrix.Matrix[2, 2] = -1;

            matrix.Factor = 1;
            matrix.Offset = offset;

            src = ConvertLib.ApplyConvolutionMatrix(src, matrix);

            return src;
        }
    }
}
