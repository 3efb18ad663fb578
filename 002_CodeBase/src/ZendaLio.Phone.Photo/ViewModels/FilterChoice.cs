/*
 * The filters a user can pick, one member each, from saturation to x-ray.
 */
namespace ZendaLio.Phone.Photo.ViewModels
{
    public enum FilterChoice
    {
        SATURATION,
        NEGATIVE,
        BLACKANDWHITE,
        SEPIA,
        VIGNETTE,
        LOMO,
        NOISE,
        BRIGHTNESS,
        CONTRAST,
        SHARPEN,
        BLUR,
        EMBOSS,
        EDGEDETECTION,
        POSTERIZE,
        XRAY
    }
}
