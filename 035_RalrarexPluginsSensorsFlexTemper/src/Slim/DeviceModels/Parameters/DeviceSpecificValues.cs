/*
 * Holds per-device conversion constants and ranges as plain settable properties.
 * AdjustLineXCalculatedParameter reads the temperature and resistance factor and offset pairs from
 * it.
 */
namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters
{
    public class DeviceSpecificValues
    {
        /// <summary>
        /// Temperature converts as scaled × factor − offset, while resistance uses (scaled −
        /// offset) × factor, so the two offsets are applied on opposite sides of the factor.
        /// </summary>
        public double TemperatureFactor { get; set; }
        public double TemperatureOffset { get; set; }
        public double ResistanceFactor { get; set; }
        public double ResistanceOffset { get; set; }
        public double TemperatureLrvMinimum { get; set; }
        public double TemperatureLrvMaximum { get; set; }
        public double TemperatureUrvMinimum { get; set; }
        public double TemperatureUrvMaximum { get; set; }
        public double TemperatureSpan { get; set; }
        public double ResistanceMinimum { get; set; }
        public double ResistanceMaximum { get; set; }
        public double ResistanceSpan { get; set; }
        public double Resolution { get; set; }
        public double TableOffset { get; set; }
        public int MaxCableResistance { get; set; }
        public int RackCalculationSubtractionValue { get; set; }
    }
}
