/*
 * Pairs a display name with a code string; neither is validated.
 */
namespace MINOVO.Models
{
    public class FontAwe
    {
        public string Name { get; set; }
        public string Code { get; set; }
    }
}
