using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace Ralrarex.Common.Utils
{
    public static class StringEx
    {
        /// <summary>
        /// Cuts at the first NUL, so "abc\0xyz" gives "abc".
        /// </summary>
        public static string TrimAtZero(this string str)
        {
            if (str == null)
                return null;
            var index = str.IndexOf('\0');
            if (index < 0)
                return str;
            return str.Substring(0, index);
        }

        public static bool IsNullOrEmpty(this string str)
        {
            return string.IsNullOrEmpty(str);
        }

        public static string AddNonEmpty(this string str, string separator, string nonEmptyToAdd)
        {
            if (nonEmptyToAdd.IsNullOrEmpty())
                return str;
            // "a" with ", " and "b" gives "a, b", and a null str gives "b". An empty str is not
            // null and gives ", b".
            return str == null ? nonEmptyToAdd : str + separator + nonEmptyToAdd;
        }

        public static bool IsAcceptedByFilter(this string str, string filter)
        {
            // A null filter accepts every string, null included. An empty filter accepts any
            // non-null string. Lowercasing uses the current culture.
            if (filter == null)
                return true;

            if (str == null)
                return false;

            return str.ToLower().Contains(filter.ToLower());
        }

        public static string FormatBytes(this string str)
        {
            if (string.IsNullOrEmpty(str))
                return str;

            // "01-A2-FF", the form of BitConverter.ToString, becomes "01 A2 FF".
            return str.Replace("-", " ");
        }

        /// <summary>
        /// Removes the prefix once when the text starts with it.
        /// </summary>
        public static string TrimStart(this string str, string prefix, System.StringComparison comparison)
        {
            return str.StartsWith(prefix, comparison) ? str.Substring(prefix.Length) : str;
        }

        /// <summary>
        /// Removes the suffix once when the text ends with it.
        /// </summary>
        public static string TrimEnd(this string str, string suffix, System.StringComparison comparison)
        {
            return str.EndsWith(suffix, comparison) ? str.Substring(0, str.Length - suffix.Length) : str;
        }

        /// <summary>
        /// The text with each character that a file name cannot hold replaced by '_'.
        /// </summary>
        public static string SanitizeForFileName(this string str)
        {
            return str == null ? null : string.Concat(str.Select(c => System.IO.Path.GetInvalidFileNameChars().Contains(c) ? '_' : c));
        }

        /// <summary>
        /// A file's name with the folder it lies in, e.g. "...\Settings\a.parameter".
        /// </summary>
        public static string ToShortDisplayPath(this System.IO.FileInfo file)
        {
            var folder = file.Directory;
            if (folder == null)
            {
                return file.Name;
            }

            // A file in a root folder has no parent folder, so "C:\a.txt" stays "C:\a.txt" without
            // the "..." prefix.
            return (folder.Parent == null ? string.Empty : "..." + System.IO.Path.DirectorySeparatorChar)
                   + System.IO.Path.Combine(folder.Name, file.Name);
        }

        /// <summary>
        /// The items of an HTML list (ul or ol) in the text; a text with no list item is one item.
        /// </summary>
        public static IEnumerable<string> SplitHtmlUnorderedListItems(this string str)
        {
            // The match is non-greedy, so a nested list ends its outer item at the first closing
            // li. Singleline lets an item span lines, and "<li> b </li>" gives "b".
            var items = Regex.Matches(str, "<li[^>]*>(.*?)</li>", RegexOptions.IgnoreCase | RegexOptions.Singleline)
                .Select(match => match.Groups[1].Value.Trim())
                .ToList();
            return items.Count > 0 ? items : new[] { str };
        }

        /// <summary>
        /// The text without its HTML tags, its entities (such as &amp;amp;) decoded.
        /// </summary>
        public static string RemoveHtmlTags(this string str)
        {
            // Tags are removed before decoding, so an encoded "&lt;b&gt;" survives as the text
            // "<b>".
            return str == null ? null : WebUtility.HtmlDecode(Regex.Replace(str, "<[^>]*>", string.Empty));
        }
    }
}
