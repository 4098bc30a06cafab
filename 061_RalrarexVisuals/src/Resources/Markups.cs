namespace Ralrarex.Resources;

/// <summary>
/// Keys of the geometries (markups) in the program's resources.
/// </summary>
public static class Markups
{
    /// <summary>
    /// The body of a chart slider's thumb.
    /// </summary>
    public const string GChartSliderThumbLayer1 = nameof(GChartSliderThumbLayer1);

    /// <summary>
    /// The arrows drawn over a chart slider's thumb.
    /// </summary>
    public const string GChartSliderThumbLayer2 = nameof(GChartSliderThumbLayer2);
}
