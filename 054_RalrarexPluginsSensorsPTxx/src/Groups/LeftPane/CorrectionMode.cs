namespace Ralrarex.Plugins.Sensors.PTxx.Groups.LeftPane
{
    /// <summary>
    /// How the calibration points correct the measured temperature: not at all, by an offset, by a
    /// slope through two points or by a polynomial through three. The values are the states of the
    /// calibration group's correction mode selector.
    /// </summary>
    public enum CorrectionMode
    {
        Disabled = 0,
        Offset = 1,
        Slope = 2,
        Polynomial = 3
    }
}
