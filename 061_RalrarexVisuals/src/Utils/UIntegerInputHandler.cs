/*
 * Parses and validates unsigned integers, decimal or hex, limited to a given bit length. The
 * constructor fixes the number style and the largest allowed value. TryParse returns the parsed
 * value, and ValidateInput returns an error text for the same checks.
 */
using System;
using System.Globalization;

namespace Ralrarex.Visuals.Utils
{
    public class UIntegerInputHandler : IInputHandler<ulong>, IInputValidator
    {
        public enum NumberInputStyle
        {
            Integer,
            Hex
        }

        private readonly NumberInputStyle _inputStyle;

        private readonly ulong _maxValue;
        private readonly NumberStyles _numberStyles;

        public UIntegerInputHandler(int bitLength = 64, NumberInputStyle inputStyle = NumberInputStyle.Integer)
        {
            _inputStyle = inputStyle;
            _numberStyles = inputStyle == NumberInputStyle.Hex ? NumberStyles.HexNumber : NumberStyles.Integer;

            // Only 1 to 64 bits are accepted, since the maximum must fit in a ulong.
            if (bitLength is <= 0 or > 64)
            {
                throw new ArgumentOutOfRangeException(nameof(bitLength));
            }

            // For bitLength 8 this gives (1 << 8) - 1 = 255. For 64 the shift would overflow a
            // long, so -1 is cast instead and becomes ulong.MaxValue.
            _maxValue = (ulong)(bitLength == 64 ? -1 : (1L << bitLength) - 1);
        }

        /// <summary>
        /// For 8 bits this reads "{0..255}".
        /// </summary>
        private string RangeString => $"{{0..{_maxValue}}}";


        public bool TryParse(string input, out ulong value)
        {
            value = 0;
            // Parsing uses the current culture. A parsed number above the maximum is rejected, and
            // value stays 0.
            var isValid = ulong.TryParse(input, _numberStyles, CultureInfo.CurrentCulture, out var newValue) &&
                          newValue <= _maxValue;
            if (!isValid)
            {
                return false;
            }

            value = newValue;
            return true;
        }

        public string ValidateInput(string input)
        {
            var isValid = ulong.TryParse(input, _numberStyles, CultureInfo.CurrentCulture, out var value);
            if (!isValid)
            {
                var type = _inputStyle == NumberInputStyle.Hex ? "hexadecimal" : "integer";
                return $"Couldn't parse input (expecting {type} number in range {RangeString})";
            }

            if (value > _maxValue)
            {
                return "Outside valid range " + RangeString;
            }

            // An empty string signals valid input. Any other result is the message to show.
            return string.Empty;
        }
    }
}
