using System;

namespace ZendaLio.Phone.PictureEffects.ImgLib.Filters
{
    /// <summary>
    /// 噪点
    /// </summary>
    public class Noise : FilterBase, ImgFilter
    {
        public FilterParam amount;

        public Noise()
        {
            amount = new FilterParam("Amount", 20);
        }

        public override string Name
        {
            get { return "噪点"; }
        }

        public override ProcessingBitmap Apply(ProcessingBitmap src)
        {
            // The same seed each time, so the picture is the same when the filters are applied again.
            Random random = new Random(0);
            foreach (RGB pixel in src.Pixels)
            {
                int noise = random.Next(-amount.value, amount.value + 1);
                pixel.R = ConvertLib.Clamp(pixel.R + noise);
                pixel.G = ConvertLib.Clamp(pixel.G + noise);
                pixel.B = ConvertLib.Clamp(pixel.B + noise);
            }
            return src;
        }
    }
}
