/*
 * Sharpens by convolving through ConvertLib.ApplyConvolutionMatrix with a cross-shaped kernel:
 * four -1 neighbours around a centre of peakValue.
 */
namespace ZendaLio.Phone.PictureEffects.ImgLib.Filters
{
    /// <summary>
    /// 锐化
    /// </summary>
    public class Sharpen :FilterBase,ImgFilter
    {
        private double offset;
        public override string Name
        {
            get
            {
                return "锐化";
            }
        }

        /// <summary>
        /// Percent view of peakValue, where peak = 8 - 3.85·value/100: 0 maps to 8 and 100 maps to
        /// 4.15. The default peak reads back as 0. Out-of-range input is kept, so 200 gives a peak
        /// of 0.3.
        /// </summary>
        public double PeakValue
        {
            get
            {
                return (maxValue - peakValue) / (maxValue - minValue) * 100;
            }
            set
            {
                peakValue = maxValue - (maxValue - minValue) * value / 100;
            }
        }


        private double minValue = 4.15;
        private double maxValue = 8;
        private double peakValue = 8;

        public override ProcessingBitmap Apply(ProcessingBitmap src)
        {
            ConvolutionMatrix matrix = new ConvolutionMatrix();
            matrix.Matrix[0, 0] = 0;
            matrix.Matrix[1, 0] = -1;
            matrix.Matrix[2, 0] = 0;
            matrix.Matrix[0, 1] = -1;
            matrix.Matrix[1, 1] = peakValue;
            matrix.Matrix[2, 1] = -1;
            matrix.Matrix[0, 2] = 0;
            matrix.Matrix[1, 2] = -1;
            matrix.Matrix[2, 2] = 0;

            // The factor equals the kernel's weight sum, peak minus 4: it is 4 at the default and
            // 0.15 at PeakValue 100.
            matrix.Factor = -4 + peakValue;
            matrix.Offset = offset;

            src = ConvertLib.ApplyConvolutionMatrix(src, matrix);

            return src;
        }
    }
}
