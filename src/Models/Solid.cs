namespace MINOVO.Models
{
    /// <summary>
    /// Font Awesome solid glyphs, shown with the "FontAwesomeSolid" font.
    /// </summary>
    public static class Solid
    {
        public const string Share = "\uf064";
        public const string Book_Reader = "\uf5da";
        public const string Plus = "\uf067";
        public const string Heart = "\uf004";
    }
}
