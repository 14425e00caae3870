/*
 * Maps the bound filter to true only for the exact, case-sensitive string "ALL"; "all", null or
 * any non-string give false, and converting back throws.
 */
using System.Globalization;

namespace MINOVO.Converters
{
    /// <summary>
    /// True while the "ALL" filter is selected.
    /// </summary>
    public class IsAllFilterConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value as string == "ALL";

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotImplementedException();
    }
}
