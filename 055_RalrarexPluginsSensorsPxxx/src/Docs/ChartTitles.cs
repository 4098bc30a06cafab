/*
 * String constants used as chart titles. The measurement value title also serves as the name of
 * the plotted graph.
 */
namespace Ralrarex.Plugins.Sensors.Pxxx.Docs
{
    public class ChartTitles
    {
        public const string MeasurementValueOverTime = "Measurement Value over Time";

        public const string Ssc1BinaryChartTitle = "SSC 1 State over Time";
        public const string Ssc2BinaryChartTitle = "SSC 2 State over Time";

        public const string SingleSwitchPointTitle = "Switch point";

        public const string ErrorHighLimit = "Error high limit";
        public const string ErrorLowLimit = "Error low limit";

        public const string WarningHighLimit = "Warning high limit";
        public const string WarningLowLimit = "Warning low limit";
    }
}
