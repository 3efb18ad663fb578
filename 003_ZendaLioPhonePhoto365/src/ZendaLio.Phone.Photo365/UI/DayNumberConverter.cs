using System;
using System.Globalization;
using System.Windows.Data;
using ZendaLio.Phone.Photo365.ViewModels;

namespace ZendaLio.Phone.Photo365.UI
{
    public class DayNumberConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null grid yields null, so the binding shows nothing until the grid is set.
            if (value == null) return null;

            var val = (PhotoInfoViewModel[,])value;

            var positions = (string)parameter;

            if (string.IsNullOrEmpty(positions))
                return 0;

            // The parameter is "row,column"; for example "2,5" returns the view model at val[2,5].
            var split = positions.Split(',');

            // A malformed parameter yields 0 rather than a view model.
            if (split.Length != 2)
                return 0;

            foreach (var entry in split)
            {
                if (string.IsNullOrEmpty(entry))
                    return 0;
            }

            return val[System.Convert.ToInt32(split[0]), System.Convert.ToInt32(split[1])];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
