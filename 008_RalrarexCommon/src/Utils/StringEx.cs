namespace Ralrarex.Common.Utils
{
    public static class StringEx
    {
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
            return str == null ? nonEmptyToAdd : str + separator + nonEmptyToAdd;
        }

        public static bool IsAcceptedByFilter(this string str, string filter)
        {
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

            return str.Replace("-", " ");
        }
    }
}
