namespace MINOVO.Models
{
    /// <summary>
    /// One card of the search page's style grid.
    /// </summary>
    public class StyleMusical
    {
        public string Label { get; set; }
        public string ImageSource { get; set; }
        public Brush BackgroundBrush { get; set; }

        public StyleMusical(string label, string imageSource, Color color)
        {
            Label = label;
            ImageSource = imageSource;
            BackgroundBrush = new SolidColorBrush(color);
        }
    }
}
