/*
 * Blurs a bitmap by passing a kernel of all ones to ConvertLib.ApplyConvolutionMatrix and
 * returning the result.
 */
namespace ZendaLio.Phone.PictureEffects.ImgLib.Filters

{
    /// <summary>
    /// 模糊
    /// </summary>
    public class Blur :FilterBase,ImgFilter
    {
        private double peakValue = 1;
        private double offset;
        public override string Name
        {
            get
            {
                return "模糊";
            }
        }

        public double PeakValue
        {
            get
            {
                return peakValue;
            }
            set
            {
                peakValue = value;
            }
        }
        public override ProcessingBitmap Apply(ProcessingBitmap src)
        {
            ConvolutionMatrix matrix = new ConvolutionMatrix();
            matrix.SetAll(1);
            // With the default PeakValue of 1 the factor is 9; raising PeakValue raises the factor
            // but leaves every kernel weight at 1.
            matrix.Factor = 8 + peakValue;
            matrix.Offset = offset;

            src = ConvertLib.ApplyConvolutionMatrix(src, matrix);

            return src;
        }
    }
}
