/*
 * Holds fixed caption strings as compile-time constants: a time-series title, labels for the error
 * and warning limits and the display configuration, and labels for the relay points.
 */
namespace Ralrarex.Plugins.Sensors.DFON.Docs
{
    public class ChartTitles
    {
        public const string MeasurementValueOverTime = "Measurement Value over Time";

        public const string ErrorHighLimit = "Error high limit";
        public const string ErrorLowLimit = "Error low limit";
        public const string WarningHighLimit = "Warning high limit";
        public const string WarningLowLimit = "Warning low limit";
        public const string DisplayConfiguration = "Display configuration";

        /// <summary>
        /// (S) marks a relay's setpoint and (R) its resetpoint, so each of the two relays has one
        /// label of each kind.
        /// </summary>
        public const string Relay1Setpoint = "Relay 1 (S)";
        public const string Relay1Resetpoint = "Relay 1 (R)";
        public const string Relay2Setpoint = "Relay 2 (S)";
        public const string Relay2Resetpoint = "Relay 2 (R)";
    }
}
