/*
 * Converts time spans to and from the IODD text form. Parsing checks the value against a fixed
 * regex, then reads either a plain time or a "days time" pair. Formatting writes the days only
 * when they are not zero.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Ralrarex.Common.Import.IoLink;

public static class TimeSpanUtils
{
    public static TimeSpan ParseFromIoddFormat(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            throw new ArgumentNullException(nameof(value));
        }

        if (!Regex.IsMatch(value, IoddValidationRegexPatterns.TimeSpanFixed))
        {
            throw new ArgumentException($"value doesn't match RegEx pattern {IoddValidationRegexPatterns.TimeSpanFixed}");
        }

        // With a space, the days part and the time part are parsed separately. These two Parse
        // calls use the current culture, while the single-part path uses the invariant culture.
        if (value.Trim().Contains(" "))
        {
            string[] split = value.Split(' ');
            string datePart = split[0];
            string timePart = split[1];

            // Alternative Möglichkeit wie in C# natives Timespan serialisiert wird.
            TimeSpan days = TimeSpan.Parse(datePart);
            TimeSpan time = TimeSpan.Parse(timePart);

            // Both parts must share one sign. For "-1 02:00:00", the days are -1 and the time
            // becomes -2 h, giving -1 day 2 h.
            if (days < TimeSpan.Zero)
            {
                time = time.Negate();
            }

            return time.Add(days);
        }

        return TimeSpan.Parse(value, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Any exception, from the null check, the regex or Parse, becomes false.
    /// </summary>
    public static bool TryParseFromIoddFormat(string value, out TimeSpan timeSpan)
    {
        timeSpan = default;

        try
        {
            timeSpan = ParseFromIoddFormat(value);
            return true;
        }
        catch
        {
            return false;
        }
    }

    public static string ToIoddFormatString(TimeSpan? value)
    {
        if (!value.HasValue)
        {
            return string.Empty;
        }

        var timeSpan = value.Value;

        // Alternative Möglichkeit wie man in C# ein Timespan serialisieren lässt
        var timePart = timeSpan.ToString(@"hh\:mm\:ss\.fff");

        if (timeSpan.Days != 0)
        {
            return $"{timeSpan.Days} {timePart}";
        }

        // Under one day, the sign must be added by hand: -90 s gives "-00:01:30.000". With days,
        // the negative Days value already carries the sign.
        return (timeSpan < TimeSpan.Zero ? "-" : string.Empty) + timePart;
    }
}
