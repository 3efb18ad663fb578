/*
 * Runs a black-and-white filter and then a contrast filter, each on the previous result. Both
 * filters are supplied by the caller, and Contrast reads and writes the contrast filter's
 * parameter directly.
 */
namespace ZendaLio.Phone.PictureEffects.ImgLib.Filters

{
    /// <summary>
    /// 黑白
    /// </summary>
    public class BlackAndWhiteComposite : FilterBase,ImgFilter
    {
        private BlackAndWhite _bw;
        private Contrast _c;

        public int Contrast
        {
            get
            {
                return this._c.contrast.value;
            }
            set
            {
                this._c.contrast.value=value;
            }
        }

        public BlackAndWhiteComposite(BlackAndWhite bw,Contrast c)
        {
            _bw = bw;
            _c = c;
        }

        public override string Name
        {
            get { return "Black & White"; }
        }

        public override ProcessingBitmap Apply(ProcessingBitmap src)
        {
            src = _bw.Apply(src);
            src = _c.Apply(src);
            return src;
        }
    }
}
