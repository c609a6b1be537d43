using System;
using System.Globalization;
using System.Windows.Data;

namespace DanmuPro.Converters
{
    /// <summary>
    /// OBSTab.xaml declares this converter as a resource; it shows a bool as its text.
    /// </summary>
    public class BoolToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any non-null value is shown through ToString, so true appears as "True".
            return value == null ? string.Empty : value.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool result;
            // Non-string values, and text other than "true" or "false" in any letter case, give
            // false.
            return bool.TryParse(value as string, out result) && result;
        }
    }
}
