/*
 * Applies its own Contrast and then its own Vignette to the same bitmap. ContrastValue reads and
 * writes the contrast filter's parameter, set to 35 at construction. Neither inner parameter is a
 * FilterParam field of Lomo, so GetParam and SetParam on a Lomo find none.
 */
namespace ZendaLio.Phone.PictureEffects.ImgLib.Filters
{
    /// <summary>
    /// LOMO
    /// </summary>
    public class Lomo : FilterBase, ImgFilter
    {
        private Contrast _contrast;
        private Vignette _vignette;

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

        public Lomo()
        {
            _contrast = new Contrast();
            _vignette = new Vignette();
            ContrastValue = 35;
        }

        public override string Name
        {
            get { return "LOMO"; }
        }

        public override ProcessingBitmap Apply(ProcessingBitmap src)
        {
            src = _contrast.Apply(src);
            src = _vignette.Apply(src);
            return src;
        }
    }
}
