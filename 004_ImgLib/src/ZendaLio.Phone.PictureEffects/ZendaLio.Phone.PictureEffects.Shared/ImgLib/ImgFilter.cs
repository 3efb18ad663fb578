/*
 * Defines what each filter provides: applying itself to a bitmap, and getting or setting
 * parameters by Guid.
 */
using System;

namespace ZendaLio.Phone.PictureEffects.ImgLib
{
    public interface ImgFilter
    {
        FilterParam GetParam(Guid id);

        void SetParam(FilterParam param);

        ProcessingBitmap Apply(ProcessingBitmap src);
    }
}
