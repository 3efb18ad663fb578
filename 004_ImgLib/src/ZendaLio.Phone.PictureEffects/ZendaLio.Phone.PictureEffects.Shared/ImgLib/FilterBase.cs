/*
 * Base for the filters: each names itself and applies to a bitmap. Its tunable parameters are
 * found by reflection, as the instance FilterParam fields of the concrete class, public or not.
 * Parameters are matched by Id, so SetParam copies only the value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace ZendaLio.Phone.PictureEffects.ImgLib
{
    public abstract class FilterBase : ImgFilter
    {
        public abstract string Name { get; }

        public abstract ProcessingBitmap Apply(ProcessingBitmap src);

        private IEnumerable<FilterParam> Params
        {
            get
            {
                return GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(f => f.FieldType == typeof(FilterParam))
                    .Select(f => (FilterParam)f.GetValue(this));
            }
        }

        public FilterParam GetParam(Guid id)
        {
            return Params.FirstOrDefault(p => p != null && p.Id == id);
        }

        public void SetParam(FilterParam param)
        {
            FilterParam own = GetParam(param.Id);
            if (own != null)
                own.value = param.value;
        }
    }
}
