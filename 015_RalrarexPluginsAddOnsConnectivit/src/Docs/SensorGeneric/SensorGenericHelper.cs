using System;
using System.Globalization;
using System.Linq;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.SensorGeneric
{
    /// <summary>
    /// Reads the bytes a user enters on a raw data page to write them: one byte per token, tokens
    /// separated by spaces, commas or dashes (as the read side shows them), or one byte per
    /// character.
    /// </summary>
    public static class SensorGenericHelper
    {
        private static readonly char[] Separators = { ' ', ',', '-', '\t' };

        /// <summary>
        /// Each token is one byte in the given number style, e.g. "0A FF" as hex gives 0x0A, 0xFF;
        /// false when a token is no byte or there is none.
        /// </summary>
        public static bool TryParseSingleBytes(string text, NumberStyles numberStyles, out byte[] values)
        {
            return TryParseTokens(text, token => (byte.TryParse(token, numberStyles, CultureInfo.InvariantCulture, out var value), value), out values);
        }

        /// <summary>
        /// Each token is one byte of up to eight binary digits, e.g. "00001010 1" gives 0x0A, 0x01.
        /// </summary>
        public static bool TryParseSingleBinaryBytes(string text, out byte[] values)
        {
            return TryParseTokens(text, token => token.Length <= 8 && token.All(c => c == '0' || c == '1')
                ? (true, Convert.ToByte(token, 2))
                : (false, (byte)0), out values);
        }

        /// <summary>
        /// Each character is one byte of its code; false when a character is beyond 255.
        /// </summary>
        public static bool TryParseCharBytes(string text, out byte[] values)
        {
            values = null;
            if (string.IsNullOrEmpty(text) || text.Any(c => c > byte.MaxValue))
            {
                return false;
            }

            values = text.Select(c => (byte)c).ToArray();
            return true;
        }

        private static bool TryParseTokens(string text, Func<string, (bool Success, byte Value)> parse, out byte[] values)
        {
            values = null;
            var tokens = (text ?? string.Empty).Split(Separators, StringSplitOptions.RemoveEmptyEntries);
            var parsed = tokens.Select(parse).ToArray();
            if (parsed.Length == 0 || parsed.Any(result => !result.Success))
            {
                return false;
            }

            values = parsed.Select(result => result.Value).ToArray();
            return true;
        }
    }
}
