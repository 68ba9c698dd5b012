using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Util
{
    /// <summary>
    /// String extensions.
    /// </summary>
    public static class ExtensaoString
    {
        /// <summary>
        /// The texts found between each occurrence of inicio and the next fim, in order, e.g.
        /// "a {? PARAM x} b {? PARAM y}".GetSubStrings("{? PARAM ", "}") gives "x", "y".
        /// </summary>
        public static IEnumerable<string> GetSubStrings(this string texto, string inicio, string fim)
        {
            foreach (Match match in Regex.Matches(texto, Regex.Escape(inicio) + "(.*?)" + Regex.Escape(fim), RegexOptions.Singleline))
            {
                yield return match.Groups[1].Value;
            }
        }

        /// <summary>
        /// SQL LIKE match of the whole text, without regard to case: '%' is any run of
        /// characters, '_' one character.
        /// </summary>
        public static bool like(this string texto, string padrao)
        {
            string expressao = "^" + Regex.Escape(padrao).Replace("%", ".*").Replace("_", ".") + "$";
            return Regex.IsMatch(texto, expressao, RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }
    }
}
