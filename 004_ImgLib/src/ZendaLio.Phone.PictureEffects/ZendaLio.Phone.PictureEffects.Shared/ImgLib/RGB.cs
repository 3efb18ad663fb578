/*
 * A mutable pixel of three byte channels, black when made without values; as a class, it is shared
 * by reference.
 */
namespace ZendaLio.Phone.PictureEffects.ImgLib
{
    public class RGB
    {
        public byte R;
        public byte G;
        public byte B;

        public RGB()
        {
        }

        public RGB(byte r, byte g, byte b)
        {
            R = r;
            G = g;
            B = b;
        }
    }
}
