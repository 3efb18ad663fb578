/*
 * A named integer filter setting with a new random Id per instance; FloatVal reads it as
 * hundredths, e.g. 35 gives 0.35.
 */
using System;

namespace ZendaLio.Phone.PictureEffects.ImgLib
{
    public class FilterParam
    {
        public Guid Id;
        public string Name;
        public int value;

        public FilterParam(string name, int value)
        {
            Id = Guid.NewGuid();
            Name = name;
            this.value = value;
        }

        public float FloatVal()
        {
            return value / 100f;
        }
    }
}
