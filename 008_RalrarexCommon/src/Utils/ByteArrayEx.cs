using System;

namespace Ralrarex.Common.Utils
{
    public static class ByteArrayEx
    {
        /// <summary>
        /// A copy of the bytes in reverse order; the source stays as it is.
        /// </summary>
        public static byte[] CreateReverseArray(this byte[] bytes)
        {
            var reversed = (byte[])bytes.Clone();
            Array.Reverse(reversed);
            return reversed;
        }

        /// <summary>
        /// Bytes as upper-case hex pairs separated by spaces, e.g. "0A FF 10".
        /// </summary>
        public static string ToHexString(this byte[] bytes)
        {
            return string.Join(" ", Array.ConvertAll(bytes, b => b.ToString("X2")));
        }

        /// <summary>
        /// Bytes as eight binary digits each, joined by the separator, e.g. "00001010 11111111".
        /// </summary>
        public static string ToBinaryString(this byte[] bytes, string separator)
        {
            return string.Join(separator, Array.ConvertAll(bytes, b => Convert.ToString(b, 2).PadLeft(8, '0')));
        }
    }
}
