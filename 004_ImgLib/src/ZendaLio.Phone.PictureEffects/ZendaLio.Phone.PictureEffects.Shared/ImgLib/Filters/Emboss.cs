/*
 * Embosses by convolving with a kernel through ConvertLib.ApplyConvolutionMatrix. The weights
 * climb from -2 at [0,0] to 2 at [2,2], with peakValue at the centre.
 */
namespace ZendaLio.Phone.PictureEffects.ImgLib.Filters
{
    /// <summary>
    /// 浮雕
    /// </summary>
    public class Emboss :FilterBase,ImgFilter
    {
        private double peakValue = 1;
        private double offset;
        public override string Name
        {
            get { return "浮雕"; }
        }

        public override ProcessingBitmap Apply(ProcessingBitmap src)
        {
            ConvolutionMatrix matrix = new ConvolutionMatrix();
            matrix.Matrix[0, 0] = -2;
            matrix.Matrix[1, 0] = -1;
            matrix.Matrix[2, 0] = 0;
            matrix.Matrix[0, 1] = -1;
            matrix.Matrix[1, 1] = peakValue;
            matrix.Matrix[2, 1] = 1;
            matrix.Matrix[0, 2] = 0;
            matrix.Matrix[1, 2] = 1;
            matrix.Matrix[2, 2] = 2;

            // The eight outer weights cancel, so the weights sum to peakValue. With the default of
            // 1, the factor equals that sum, 1.
            matrix.Factor = peakValue;
            matrix.Offset = offset;

            src = ConvertLib.ApplyConvolutionMatrix(src, matrix);
            return src;
        }
    }
}
