using System.Globalization;

namespace MINOVO.Converters
{
    /// <summary>
    /// Colours a filter button: active when the selected filter is the button's parameter.
    /// </summary>
    public class FilterColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Equals(value, parameter) ? Color.FromArgb("#A53E3D") : Color.FromArgb("#D3ABAB");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotImplementedException();
    }
}
