/*
 * Renders integers as zero-padded hexadecimal or space-grouped binary text and strips hex markers
 * from typed input. Signed values are widened to long and unsigned ones to ulong, then narrowed to
 * a width picked from bitLength (8, 16, 32 or 64 bits), so negative numbers show as two's
 * complement digits of that width. Hex text is then padded to 2, 4, 8 or 16 digits according to
 * its own length and upper-cased. Binary text is padded to 8, 16, 32 or 64 digits and split into
 * groups of four. The nullable overloads return fixed default strings for null.
 */
using System;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors.DisplayFormat
{
    public static class DisplayFormatHelpers
    {
        /// <summary>
        /// Upper-cases first so both the prefix and suffix checks ignore case, and the result stays
        /// upper-case: "0x1fh" becomes "1F".
        /// </summary>
        public static string RemoveHexSpecifiers(this string hexString)
        {
            var temp = hexString.ToUpperInvariant();

            if (temp.StartsWith("0X"))
            {
                temp = temp.Remove(0, 2);
            }

            if (temp.EndsWith("H"))
            {
                temp = temp.Substring(0, temp.Length - 1);
            }

            return temp;
        }

        public static string ToHexString(this long? value, int bitLength)
        {
            if (value == null)
            {
                // Null gives "0000" whatever bitLength is.
                return "0000";
            }

            return value.Value.ToHexString(bitLength);
        }

        public static string ToHexString(this long value, int bitLength)
        {
            // Example: -1 with bitLength 8 is cast to byte 255, giving "ff" and then "FF". 255
            // with bitLength 16 also gives "FF", because padding follows the digit count, not
            // bitLength.
            return PadHexString(ConvertLongToHexString(value, bitLength));
        }

        public static string ToHexString(this int value, int bitLength)
        {
            return ToHexString((long)value, bitLength);
        }

        public static string ToHexString(this short value, int bitLength)
        {
            return ToHexString((long)value, bitLength);
        }

        public static string ToHexString(this ulong? value, int bitLength)
        {
            if (value == null)
            {
                return "0000";
            }

            return value.Value.ToHexString(bitLength);
        }

        public static string ToHexString(this ulong value, int bitLength)
        {
            // Above 32 bits the value is cast to long, which keeps the bits, so ulong.MaxValue
            // prints as sixteen "F" digits.
            return PadHexString(ConvertULongToHexString(value, bitLength));
        }

        public static string ToHexString(this uint value, int bitLength)
        {
            return ToHexString((ulong)value, bitLength);
        }

        public static string ToHexString(this ushort value, int bitLength)
        {
            return ToHexString((ulong)value, bitLength);
        }

        public static string ToBinaryString(this long? value, int bitLength)
        {
            if (value == null)
            {
                return "0000 0000";
            }

            // Example: 5 with bitLength 12 is converted through short to "101". The display length
            // min(12, 3) = 3 pads it to "00000101", which is grouped as "0000 0101".
            var result = ConvertLongToBitString(value.Value, bitLength);
            var displayBitLength = CalculateDisplayBitLength(bitLength, result.Length);

            if (displayBitLength <= 8)
            {
                result = result.PadLeft(8, '0');
            }
            else if (displayBitLength <= 16)
            {
                result = result.PadLeft(16, '0');
            }
            else if (displayBitLength <= 32)
            {
                result = result.PadLeft(32, '0');
            }
            else if (displayBitLength <= 64)
            {
                result = result.PadLeft(64, '0');
            }

            // The counter moves five places per step: four digits plus the space just inserted.
            // For "00000101" a space goes in at 4, then at 9 after the last digit, and TrimEnd
            // removes that trailing one.
            for (var i = 4; i <= result.Length; i++, i += 4)
            {
                result = result.Insert(i, " ");
            }

            return result.TrimEnd();
        }

        private static string PadHexString(string hex)
        {
            var length = hex.Length;
            // The width is chosen from the digit count, so "abc" has three digits and becomes
            // "0ABC".
            if (length <= 2)
            {
                hex = hex.PadLeft(2, '0');
            }
            else if (length <= 4)
            {
                hex = hex.PadLeft(4, '0');
            }
            else if (length <= 8)
            {
                hex = hex.PadLeft(8, '0');
            }
            else
            {
                hex = hex.PadLeft(16, '0');
            }

            return hex.ToUpperInvariant();
        }

        private static int CalculateDisplayBitLength(int typeBitLength, int valueBitLength)
        {
            return Math.Min(typeBitLength, valueBitLength);
        }

        private static string ConvertLongToBitString(long value, int typeBitLength)
        {
            // Narrowing keeps only the low bits. So -1 with bitLength 8 gives "11111111", and with
            // bitLength 16 it gives sixteen ones.
            if (typeBitLength <= 8)
            {
                return Convert.ToString((byte)value, 2);
            }
            else if (typeBitLength <= 16)
            {
                return Convert.ToString((short)value, 2);
            }
            else if (typeBitLength <= 32)
            {
                return Convert.ToString((int)value, 2);
            }
            else
            {
                return Convert.ToString(value, 2);
            }
        }

        private static string ConvertLongToHexString(long value, int typeBitLength)
        {
            if (typeBitLength <= 8)
            {
                return Convert.ToString((byte)value, 16);
            }
            else if (typeBitLength <= 16)
            {
                return Convert.ToString((short)value, 16);
            }
            else if (typeBitLength <= 32)
            {
                return Convert.ToString((int)value, 16);
            }
            else
            {
                return Convert.ToString(value, 16);
            }
        }

        private static string ConvertULongToHexString(ulong value, int typeBitLength)
        {
            // Unsigned narrowing: 300 with bitLength 8 keeps the low byte 44 and prints "2c".
            if (typeBitLength <= 8)
            {
                return Convert.ToString((byte)value, 16);
            }
            else if (typeBitLength <= 16)
            {
                return Convert.ToString((ushort)value, 16);
            }
            else if (typeBitLength <= 32)
            {
                return Convert.ToString((uint)value, 16);
            }
            else
            {
                return Convert.ToString((long)value, 16);
            }
        }
    }
}
