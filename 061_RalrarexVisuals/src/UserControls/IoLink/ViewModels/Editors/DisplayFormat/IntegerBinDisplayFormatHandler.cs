/*
 * Shows integers as grouped binary text ending in "b" and reads such text back, choosing the
 * integer width from the bit length given at construction.
 */
using System;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors.DisplayFormat
{
    public class IntegerBinDisplayFormatHandler : IIntegerDisplayFormatHandler
    {
        private readonly int _bitLength;

        public IntegerBinDisplayFormatHandler(int bitLength)
        {
            _bitLength = bitLength;
        }

        public string FormatForDisplay(long? value)
        {
            // A null value shows as "0000 0000b".
            return value.ToBinaryString(_bitLength) + "b";
        }

        public long? ParseFromDisplay(string value)
        {
            if (value == null)
            {
                return null;
            }

            // Spaces and an optional trailing "b" or "B" are dropped, so "0000 0101b" parses as 5.
            var temp = value.ToUpperInvariant();
            temp = temp.Replace(" ", string.Empty);
            if (temp.EndsWith("B"))
            {
                temp = temp.Substring(0, temp.Length - 1);
            }

            try
            {
                // Widths up to 8 bits parse as sbyte, so "11111111" gives -1 rather than 255.
                if (_bitLength <= 8)
                {
                    return Convert.ToSByte(temp, 2);
                }

                if (_bitLength <= 16)
                {
                    return Convert.ToInt16(temp, 2);
                }

                if (_bitLength <= 32)
                {
                    return Convert.ToInt32(temp, 2);
                }

                return Convert.ToInt64(temp, 2);
            }
            catch
            {
            }

            // Any conversion exception ends here as null, for example from a digit other than 0 or
            // 1, or from more digits than the width holds.
            return null;
        }
    }
}
