/*
 * Fixed English titles for the OM60 charts. As const strings, their values are compiled into each
 * assembly that uses them.
 */
namespace Ralrarex.Plugins.Sensors.OM60.Docs;

public class ChartTitles
{
    public const string MeasurementChartTitle = "Distance over Time";
    public const string MeasurementChartShortTitle = "Distance";
    public const string Ssc1BinaryChartTitle = "SSC 1 State over Time";
    public const string Ssc2BinaryChartTitle = "SSC 2 State over Time";
    public const string SingleSwitchPointTitle = "Switch point";
    /// <summary>
    /// Begins with a space, as a suffix fragment.
    /// </summary>
    public const string SioBinaryChartTitle = " over Time as SIO 1 (DI)";
}
