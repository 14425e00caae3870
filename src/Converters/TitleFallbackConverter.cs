/*
 * Shows the fixed French text for a null, blank or non-string title whatever the app's language;
 * any other title passes through unchanged.
 */
using System.Globalization;

namespace MINOVO.Converters
{
    /// <summary>
    /// A blank title shows as "Titre inconnu".
    /// </summary>
    public class TitleFallbackConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => string.IsNullOrWhiteSpace(value as string) ? "Titre inconnu" : value;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotImplementedException();
    }
}
