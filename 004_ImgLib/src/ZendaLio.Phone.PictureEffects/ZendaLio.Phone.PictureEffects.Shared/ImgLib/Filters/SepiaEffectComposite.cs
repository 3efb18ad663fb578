/*
 * Applies a contrast filter and then a sepia filter, both created here. ContrastValue reads and
 * writes the contrast filter's parameter, which keeps that filter's default of 25 until set.
 */
namespace ZendaLio.Phone.PictureEffects.ImgLib.Filters
{
    /// <summary>
    /// 泛黄
    /// </summary>
    public class SepiaEffectComposite: FilterBase, ImgFilter
    {
        private Sepia _sepia;
        private Contrast _contrast;

        public int ContrastValue
        {
            get
            {
                return this._contrast.contrast.value;
            }
            set
            {
                this._contrast.contrast.value = value;
            }
        }

        public SepiaEffectComposite()
        {
            _sepia = new Sepia();
            _contrast = new Contrast();
        }

        public override string Name
        {
            get
            {
                return "泛黄";
            }
        }

        public override ProcessingBitmap Apply(ProcessingBitmap src)
        {
            // Unlike BlackAndWhiteComposite, the contrast step runs before the colour step.
            src = _contrast.Apply(src);
            src = _sepia.Apply(src);
            return src;
        }
    }
}
