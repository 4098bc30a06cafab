/*
 * A plain data record that pairs a sensor type code with a range description, numeric bounds and
 * unit text.
 */
namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.PressureRange
{
    public class SensorTypeEntry
    {
        public string SensorTypeCode { get; set; } = null!;

        public string RangeDescription { get; set; } = null!;

        public double MinValue { get; set; }

        public double MaxValue { get; set; }

        public string Unit { get; set; } = null!;
    }
}
