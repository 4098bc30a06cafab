/*
 * Pads a byte array on the left with fillValue up to size, so {0xAB} with size 3 gives {0x00,
 * 0x00, 0xAB}. A source already at or above size is copied unchanged, never truncated.
 */
using System.Collections.Generic;

namespace Lorsavo.Sdl.SdlClientLibrary.Utils
{
    public static class ByteArrayExtensions
    {
        public static byte[] Fill(this byte[] source, int size, byte fillValue = 0)
        {
            var fillList = new List<byte>();
            fillList.AddRange(source);

            while (fillList.Count < size)
            {
                fillList.Insert(0, fillValue);
            }
            return fillList.ToArray();
        }
    }
}
