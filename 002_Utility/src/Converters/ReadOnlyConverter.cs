using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace Utility.Converters
{
    public class ReadOnlyConverter : IValueConverter
    {
        /// <summary>
        /// Maps a bool to a cursor, showing the "No" cursor when the control is read-only. A
        /// non-bool value throws InvalidCastException.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if ((bool)value)
                return Cursors.No;

            return Cursors.Arrow;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
