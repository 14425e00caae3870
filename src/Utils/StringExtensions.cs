/*
 * Adds a string extension that strips accents through Unicode decomposition.
 */
using System.Globalization;
using System.Text;

namespace MINOVO.Utils
{
    public static class StringExtensions
    {
        /// <summary>
        /// Drops the accents: "Éternel" gives "Eternel".
        /// </summary>
        public static string RemoveDiacritics(this string text)
        {
            var decomposed = text.Normalize(NormalizationForm.FormD);
            // FormD splits "É" into "E" plus a combining acute accent; dropping nonspacing marks
            // keeps "E", and FormC then recomposes what is left.
            var kept = decomposed.Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark);
            return new string(kept.ToArray()).Normalize(NormalizationForm.FormC);
        }
    }
}
