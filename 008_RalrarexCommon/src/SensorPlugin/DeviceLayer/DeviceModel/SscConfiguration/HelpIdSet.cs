/*
 * Holds eight settable string ids, one per topic such as switch modes, hysteresis, polarity or the
 * delays. Each starts as an empty string rather than null, so unset ids can be read without
 * checks.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.SscConfiguration
{
    public class HelpIdSet
    {
        public string SwitchModes { get; set; } = string.Empty;

        public string Hysteresis { get; set; } = string.Empty;

        public string Polarity { get; set; } = string.Empty;

        public string TimeFilter { get; set; } = string.Empty;

        public string Reflector { get; set; } = string.Empty;

        public string ResponseDelay { get; set; } = string.Empty;

        public string ReleaseDelay { get; set; } = string.Empty;

        public string MinumumPulseDuration { get; set; } = string.Empty;
    }
}
