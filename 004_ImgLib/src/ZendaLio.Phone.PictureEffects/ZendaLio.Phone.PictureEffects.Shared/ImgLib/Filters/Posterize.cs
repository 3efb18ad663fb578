/*
 * Reduces each colour channel to bands PosterizationInterval values wide, using a 256-entry lookup
 * table. FillingType chooses where inside each band the output falls. Results are written into the
 * object returned by src.Clone(), and that object is returned.
 */
using System;
using System.Linq;

namespace ZendaLio.Phone.PictureEffects.ImgLib.Filters
{
    /// <summary>
    /// 海报风格
    /// </summary>
    public class Posterize : FilterBase,ImgFilter
    {
        private byte posterizationInterval;
        
        public override string Name
        {
            get
            {
                return "渲染";
            }
        }

        public byte PosterizationInterval
        {
            get { return posterizationInterval; }
            set
            {
                // Zero becomes 1 because the interval is used as a divisor when the table is
                // built.
                if (value == 0)
                    posterizationInterval = 1;
                else
                    posterizationInterval = value;
            }
        }

        public PosterizationFillingType FillingType
        {
            get { return fillingType; }
            set { fillingType = value; }
        }


        /// <summary>
        /// Unless set otherwise, outputs fall at the middle of each band.
        /// </summary>
        private PosterizationFillingType fillingType=PosterizationFillingType.Average;

        public Posterize()
        {
            this.PosterizationInterval = 64;
        }

        public override ProcessingBitmap Apply(ProcessingBitmap src)
        {
            ProcessingBitmap source = src.Clone();

            // This is the offset within a band: Min gives 0, Max gives interval-1 and Average
            // gives interval/2. With the default interval of 64 that is 0, 63 or 32.
            int average = fillingType == PosterizationFillingType.Min ? 0 :
                fillingType == PosterizationFillingType.Max ? posterizationInterval - 1 : posterizationInterval / 2;

            byte[] levels = new byte[256];
            for (int i = 0; i < 256; i++)
            {
                // With interval 64 and Average, 100 maps to 64+32=96 and 255 maps to 224. With
                // interval 200, 255 gives 300, which the Min call caps at 255.
                levels[i] = (byte)System.Math.Min(255, (i / posterizationInterval) * posterizationInterval + average);
            }
            for (int i = 0; i < src.Length; i++)
            {
                source.Pixels[i].R = levels[src.Pixels[i].R];
                source.Pixels[i].G = levels[src.Pixels[i].G];
                source.Pixels[i].B = levels[src.Pixels[i].B];
            }
            return source;
        }
    }
    public enum  PosterizationFillingType
    {
        Min,
        Max,
        Average
    }
}
