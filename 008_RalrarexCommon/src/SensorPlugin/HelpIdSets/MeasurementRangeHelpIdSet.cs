namespace Ralrarex.Common.SensorPlugin.HelpIdSets
{
    /// <summary>
    /// Help identifiers of the measuring range group: its header and its range limit and zero
    /// position sections; a null or empty entry leaves its part without help.
    /// </summary>
    public class MeasurementRangeHelpIdSet
    {
        public string HeaderId { get; set; }

        public string RangeLimitId { get; set; }

        public string ZeroPositionId { get; set; }
    }
}
