using System;
using System.Windows;
using System.Windows.Data;

namespace Utility.Converters
{
    public class EnumBooleanConverter : IValueConverter
    {
        /// <summary>
        /// Binds a radio-style bool to one enum member named by ConverterParameter. Returns
        /// UnsetValue when the parameter is missing or the bound value is not a defined member.
        /// </summary>
        public object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            String enumString = parameter as String;
            if (enumString == null)
            {
                return DependencyProperty.UnsetValue;
            }

            if (!Enum.IsDefined(value.GetType(), value))
            {
                return DependencyProperty.UnsetValue;
            }

            // Throws when the parameter names no member of the enum.
            Object enumValue = Enum.Parse(value.GetType(), enumString);

            return enumValue.Equals(value);
        }

        /// <summary>
        /// Unchecking, or a missing parameter, maps back to the member whose value is 0. If the
        /// target type does not accept "0", the binding gets UnsetValue.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string parameterString = parameter as string;
            bool valueB = (bool)value;

            if (parameterString == null || !valueB)
            {
                try
                {
                    return Enum.Parse(targetType, "0");
                }
                catch (Exception)
                {
                    return DependencyProperty.UnsetValue;
                }
            }
            else
            {
                return Enum.Parse(targetType, parameterString);
            }
        }
    }
}
