/*
 * Normalises a string to a packed-ASCII character set. Lowercase letters become uppercase, and any
 * character outside space through underscore becomes a space; for example, a backtick, '{' or 'é'
 * each turns into a space. When usableChars plus one fits in stringMaxLength, the result is also
 * fixed at exactly stringMaxLength and padded with nulls and spaces. Otherwise the cleaned string
 * keeps the input's length.
 */
namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Utils;

public static class PackedAsciiHelper
{
    private const char MinValidChar = ' '; // ASCII 32
    private const char MaxValidChar = '_'; // ASCII 95
    private const char ReplacementChar = ' '; // Replacement for invalid characters

    public static string ToPackedAscii(string input, int stringMaxLength, uint? usableChars = null)
    {
        // Null or empty input returns an empty string before any padding, even when usableChars is
        // given.
        if (string.IsNullOrEmpty(input))
        {
            return string.Empty;
        }

        var result = new char[input.Length];
        for (var i = 0; i < input.Length; i++)
        {
            var ch = input[i];

            // Convert lowercase to uppercase
            if (ch is >= 'a' and <= 'z')
                ch = char.ToUpperInvariant(ch);
            else if (ch is < MinValidChar or > MaxValidChar)
                // Replace invalid characters with space
                ch = ReplacementChar;

            result[i] = ch;
        }

        // Example: "ab" with a maximum of 6 and usableChars 4 gives 'A','B','\0',' ','\0','\0'.
        return usableChars != null && usableChars.Value + 1 <= stringMaxLength
            ? HandlePartialUsableStrings(stringMaxLength, usableChars, result)
            : new string(result);
    }

    private static string HandlePartialUsableStrings(int stringMaxLength, uint? usableChars, char[] result)
    {
        // Input longer than stringMaxLength is truncated, and the terminator is written only
        // when it fits.
        var resultWithoutSpaces = new char[stringMaxLength];
        // Input longer than stringMaxLength is cut to that length. The unused tail starts as '\0',
        // the default char value.
        Array.Copy(result, resultWithoutSpaces, Math.Min(result.Length, stringMaxLength));

        if (usableChars == null || usableChars.Value + 1 > stringMaxLength) return new string(result);

        if (result.Length < stringMaxLength)
            resultWithoutSpaces[result.Length] = '\0';
        // Positions after the terminator are filled with spaces. When the input fills or exceeds
        // the buffer, this loop does nothing.
        for (var i = result.Length + 1; i < stringMaxLength; i++)
        {
            resultWithoutSpaces[i] = ' ';
        }

        // Every position from usableChars onward is then forced to '\0', overriding any copied
        // text or padding.
        for (var i = usableChars.Value; i < stringMaxLength; i++)
        {
            resultWithoutSpaces[i] = '\0';
        }

        return new string(resultWithoutSpaces);
    }
}
