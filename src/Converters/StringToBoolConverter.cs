/*
 * Gives false for null, a non-string or whitespace-only text such as "  ", and true otherwise; the
 * binding is one-way, as converting back throws.
 */
using System.Globalization;

namespace MINOVO.Converters
{
    /// <summary>
    /// True for a non-blank string.
    /// </summary>
    public class StringToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => !string.IsNullOrWhiteSpace(value as string);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotImplementedException();
    }
}
