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
    }
}
