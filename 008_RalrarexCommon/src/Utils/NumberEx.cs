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
    }
}
