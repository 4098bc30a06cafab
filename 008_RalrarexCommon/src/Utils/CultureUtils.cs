using System.Globalization;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// Numbers as the user's culture writes them.
    /// </summary>
    public static partial class CultureUtils
    {
        /// <summary>
        /// The whole number with the culture's group separators, e.g. "1,024".
        /// </summary>
        public static string ToNumberString(this int value)
        {
            return value.ToString("N0", CultureInfo.CurrentCulture);
        }
    }
}
