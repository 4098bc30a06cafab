namespace Ralrarex.Common.Utils
{
    public static class NumberEx
    {
        private const double BytesPerMb = 1024 * 1024;

        public static double ToMb(this long bytes)
        {
            return bytes / BytesPerMb;
        }

        public static double? ToMb(this long? bytes)
        {
            return bytes?.ToMb();
        }

        /// <summary>
        /// The share of value in total in whole percent, rounded down.
        /// </summary>
        public static int ToPercent(this long value, long total)
        {
            return total == 0 ? 0 : (int)(value * 100 / total);
        }

        /// <summary>
        /// The text when the count is not one, else an empty string: a plural ending, as in
        /// $"{n} device{n.IfNotOne("s")}".
        /// </summary>
        public static string IfNotOne(this int count, string text)
        {
            return count == 1 ? string.Empty : text;
        }
    }
}
