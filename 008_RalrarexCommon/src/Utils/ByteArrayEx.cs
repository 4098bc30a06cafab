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
    }
}
