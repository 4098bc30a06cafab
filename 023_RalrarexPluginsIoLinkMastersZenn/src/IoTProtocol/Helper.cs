/*
 * Converts byte arrays to and from hex text, two characters per byte.
 */
using System;
using System.Text;

namespace Ralrarex.Plugins.IoLinkMasters.Zennetra.IoTProtocol
{
    class Helper
    {
        /// <summary>
        /// Parses pairs of hex digits left to right, so "0AFF" gives {0x0A, 0xFF}. An odd trailing
        /// character is ignored ("ABC" gives {0xAB}), and a non-hex pair throws FormatException.
        /// </summary>
        internal static byte[] StringToBytes(string input)
        {
            int numStart = 0;
            int destIndex = 0;
            byte[] result = new byte[input.Length / 2];
            while (input.Length > numStart + 1)
            {
                string oneByteCode = input.Substring(numStart, 2);
                int val = Convert.ToInt32(oneByteCode, 16);
                result[destIndex] = Convert.ToByte(val);
                numStart += 2;
                destIndex += 1;
            }
            return result;
        }

        /// <summary>
        /// Writes two upper-case digits per byte, so {0x0A, 0xFF} becomes "0AFF". An empty array
        /// gives an empty string.
        /// </summary>
        internal static string BytesToString(byte[] input)
        {
            var hex = new StringBuilder(input.Length * 2);
            foreach (byte b in input)
                hex.AppendFormat("{0:X2}", b);
            return hex.ToString();
        }
    }
}
