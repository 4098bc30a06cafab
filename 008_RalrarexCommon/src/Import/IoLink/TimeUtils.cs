/*
 * Converts date-times to and from the IODD text form. Text is checked against a fixed regex before
 * parsing, and output uses a fixed pattern with milliseconds.
 */
using System;
using System.Text.RegularExpressions;

namespace Ralrarex.Common.Import.IoLink;

public static class TimeUtils
{
    public static DateTime ParseFromIoddFormat(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            throw new ArgumentNullException(nameof(value));
        }

        if (!Regex.IsMatch(value, IoddValidationRegexPatterns.Time))
        {
            throw new ArgumentException($"value doesn't match RegEx pattern {IoddValidationRegexPatterns.Time}");
        }

        // DateTime.Parse uses the current culture once the pattern check has passed.
        return DateTime.Parse(value);
    }

    /// <summary>
    /// Any exception, including the pattern check, becomes false.
    /// </summary>
    public static bool TryParseFromIoddFormat(string value, out DateTime dataTime)
    {
        dataTime = default;

        try
        {
            dataTime = ParseFromIoddFormat(value);
            return true;
        }
        catch
        {
            return false;
        }
    }

    public static string ToIoddFormatString(DateTime? value)
    {
        if (!value.HasValue)
        {
            return string.Empty;
        }

        var dateTime = value.Value;

        // The DateTime Kind is not written, so time-zone information is lost.
        return $"{dateTime:yyyy-MM-dd HH:mm:ss.fff}";
    }
}
