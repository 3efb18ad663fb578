/*
 * Applies a brightness filter and then a contrast filter, both created here, each working on the
 * previous result. Both filters' parameters are exposed as integer properties.
 */
namespace ZendaLio.Phone.PictureEffects.ImgLib.Filters
{
    public class BrightnessContrastEffectComposite : FilterBase, ImgFilter
    {
        private Brightness _brightnes;
        private Contrast _contrast;

        public int ContrastValue
        {
            get
            {
                return this._contrast.contrast.value;
            }
            set
            {
                // Without a contrast filter the value is dropped rather than stored.
                if (this._contrast == null)
                {
                    return;
                }
                this._contrast.contrast.value = value;
            }
        }

        public int BrightnesValue
        {
            get
            {
                return this._brightnes.amount.value;
            }
            set
            {
                this._brightnes.amount.value = value;
            }
        }

        public BrightnessContrastEffectComposite()
        {
            _brightnes = new Brightness();
            _contrast = new Contrast();
            // Both values start at 55, overriding the contrast filter's own default of 25.
            BrightnesValue = 55;
            ContrastValue = 55;
        }

        public override string Name
        {
            get { return "BrightnessContrastEffectComposite"; }
        }

        public override ProcessingBitmap Apply(ProcessingBitmap src)
        {
            // Contrast runs on the brightened pixels, so the brightness shift changes which
            // channel values fall above or below the contrast midpoint of 127.
            src = _brightnes.Apply(src);
            src = _contrast.Apply(src);
            return src;
        }
    }
}
