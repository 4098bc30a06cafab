namespace Ralrarex.Common.SensorPlugin.SscConfiguration
{
    /// <summary>
    /// Help identifiers for the sections of a switching signal channel group. An entry left empty
    /// gets the group's default, or no help where the group has none.
    /// </summary>
    public class SscHelpIdSet
    {
        public string SwitchModes { get; set; } = string.Empty;

        public string Hysteresis { get; set; } = string.Empty;

        public string Polarity { get; set; } = string.Empty;

        public string TimeFilter { get; set; } = string.Empty;

        public string Reflector { get; set; } = string.Empty;

        public string ResponseDelay { get; set; } = string.Empty;

        public string ReleaseDelay { get; set; } = string.Empty;

        public string MinimumPulseDuration { get; set; } = string.Empty;
    }
}
