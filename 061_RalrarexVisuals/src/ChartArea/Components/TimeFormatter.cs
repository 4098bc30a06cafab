using System.Globalization;

namespace Ralrarex.Visuals.ChartArea.Components;

/// <summary>
/// Time spans of a time axis written as minutes and seconds, "mm:ss" (45 s is "00:45").
/// </summary>
public static class TimeFormatter
{
    /// <summary>
    /// The time span read when a text holds none.
    /// </summary>
    public const double DefaultSeconds = 45;

    public static string SecondsToString(double seconds)
    {
        var wholeSeconds = (int)Math.Round(seconds);
        return string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}", wholeSeconds / 60, wholeSeconds % 60);
    }

    /// <summary>
    /// Reads "m:ss" or "mm:ss" (or plain seconds) into seconds, kept within min and max. A text
    /// that holds no time span longer than 0 gives the fallback.
    /// </summary>
    public static double StringToSeconds(string text, double? min = null, double? max = null, double fallback = DefaultSeconds)
    {
        var parts = (text ?? string.Empty).Trim().Split(':');
        double seconds;
        if (parts.Length == 2
            && int.TryParse(parts[0], NumberStyles.None, CultureInfo.InvariantCulture, out var minutes)
            && int.TryParse(parts[1], NumberStyles.None, CultureInfo.InvariantCulture, out var secondsOfMinute)
            && secondsOfMinute < 60)
        {
            seconds = minutes * 60 + secondsOfMinute;
        }
        else if (parts.Length != 1 || !int.TryParse(parts[0], NumberStyles.None, CultureInfo.InvariantCulture, out var plainSeconds))
        {
            return fallback;
        }
        else
        {
            seconds = plainSeconds;
        }

        if (seconds <= 0)
        {
            return fallback;
        }

        if (min.HasValue && seconds < min.Value)
        {
            seconds = min.Value;
        }

        if (max.HasValue && seconds > max.Value)
        {
            seconds = max.Value;
        }

        return seconds;
    }
}
