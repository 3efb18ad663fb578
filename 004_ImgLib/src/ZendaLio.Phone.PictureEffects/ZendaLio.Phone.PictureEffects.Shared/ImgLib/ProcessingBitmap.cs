/*
 * An image held as rows of RGB objects, with pixel (x, y) at index y × Width + x. The constructor
 * fills every slot with black. Clone copies each pixel into a new object, so filters that change
 * pixels in place leave the original alone.
 */
namespace ZendaLio.Phone.PictureEffects.ImgLib
{
    public class ProcessingBitmap
    {
        public int Width;
        public int Height;
        public RGB[] Pixels;

        public ProcessingBitmap(int width, int height)
        {
            Width = width;
            Height = height;
            Pixels = new RGB[width * height];
            for (int i = 0; i < Pixels.Length; i++)
                Pixels[i] = new RGB();
        }

        public int Length
        {
            get { return Pixels.Length; }
        }

        public ProcessingBitmap Clone()
        {
            ProcessingBitmap clone = new ProcessingBitmap(Width, Height);
            for (int i = 0; i < Pixels.Length; i++)
                clone.Pixels[i] = new RGB(Pixels[i].R, Pixels[i].G, Pixels[i].B);
            return clone;
        }
    }
}
