/*
 * Inverts a bitmap with a negative filter, then passes it through an inner BlackAndWhiteComposite
 * (black-and-white, then contrast). Contrast forwards to that composite's contrast value.
 */
namespace ZendaLio.Phone.PictureEffects.ImgLib.Filters
{
    /// <summary>
    /// X光
    /// </summary>
    public class XRay :FilterBase,ImgFilter
    {
        private BlackAndWhiteComposite _bw;
        private Negative _n;

        public int Contrast
        {
            get
            {
                return _bw.Contrast;
            }
            set
            {
                this._bw.Contrast = value;
            }
        }

        public XRay()
        {
            _bw = new BlackAndWhiteComposite(new BlackAndWhite(), new Contrast());
            _n=new Negative();
        }

        public override string Name
        {
            get
            {
                return "镭射";
            }
        }

        public override ProcessingBitmap Apply(ProcessingBitmap src)
        {
            // Inversion comes first, so the black-and-white and contrast steps work on the
            // inverted colours.
            src = _n.Apply(src);
            src = _bw.Apply(src);
            return src;
        }
    }
}
