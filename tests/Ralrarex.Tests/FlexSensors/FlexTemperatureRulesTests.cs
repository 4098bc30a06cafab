/*
 * Loads a thermocouple type's table through DatFileLoader and checks its lookups with
 * TableCalculator. It then checks the tables the calculator derives for the transmitter:
 * linearisation points from voltage codes to the output range, and the cold-junction table. A
 * separate test builds two measurement signals without a device and reads their units.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters.FlexTop2203;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters.FlexTop2203.Tables;
using Xunit;

namespace Ralrarex.Tests.FlexSensors
{
    /// <summary>
    /// The Flex temperature plugin's thermocouple tables: a sensor type's table (IEC 60584-1) read
    /// back as its data file, and the linearisation and cold-junction tables the transmitter is sent;
    /// the units of its measurement signals.
    /// </summary>
    public class FlexTemperatureRulesTests
    {
        [Fact]
        public void A_sensor_types_table_gives_its_reference_voltages_and_reads_back_with_its_cold_junction_block()
        {
            var typeK = DatFileLoader.LoadFile(SensorTypeTable.GetSensorTable(SensorTypeParameter.States.K));
            // Type B is loaded beside K because its table carries no cold-junction block, as
            // asserted below.
            var typeB = DatFileLoader.LoadFile(SensorTypeTable.GetSensorTable(SensorTypeParameter.States.B));

            Assert.Equal("K", typeK.SensorType);
            Assert.Equal(148, typeK.Length);
            Assert.Equal(4096, TableCalculator.CalculatePoint(100, typeK), 6);
            Assert.Equal(41276, TableCalculator.CalculatePoint(1000, typeK), 6);
            // 105 lies halfway between two table points, so the expected value is the mean of
            // their voltages, 4096 and 4509, which is linear interpolation.
            Assert.Equal((4096 + 4509) / 2d, TableCalculator.CalculatePoint(105, typeK), 6);
            Assert.Equal(19, typeK.RcjTable.Length);
            Assert.Empty(typeB.RcjTable);
            Assert.Equal(13591, TableCalculator.CalculatePoint(1800, typeB), 6);
        }

        [Fact]
        public void The_transmitters_tables_map_voltage_codes_to_the_range_and_cold_junction_temperatures_to_voltage_codes()
        {
            var typeK = DatFileLoader.LoadFile(SensorTypeTable.GetSensorTable(SensorTypeParameter.States.K));

            var celsius = TableCalculator.CalculateTCTable(typeK, 0, 100, false);
            // 32 to 212 °F is the same span as 0 to 100 °C, so with the Fahrenheit flag set the
            // input codes must equal the Celsius table's, as asserted below.
            var fahrenheit = TableCalculator.CalculateTCTable(typeK, 32, 212, true);
            var coldJunction = TableCalculator.CalculetCJCTable(typeK);
            var millivolts = TableCalculator.Calculate2PointLinearization(0, 50);

            Assert.Equal(30, celsius.Input.Length);
            Assert.Equal(new ushort[] { 20000, 20819 }, new[] { celsius.Input[0], celsius.Input[29] });
            // The first and last outputs of the 30 points cover the whole ushort range, 0 to
            // 65535.
            Assert.Equal(new ushort[] { 0, 65535 }, new[] { celsius.Output[0], celsius.Output[29] });
            Assert.Equal(celsius.Input, fahrenheit.Input);
            Assert.Equal(new ushort[] { 8000, 19622 }, new[] { coldJunction.Input[0], coldJunction.Output[0] });
            // A two-point linearisation keeps only the two endpoints, here of 0 and 50, each
            // mapped to one end of the output range.
            Assert.Equal(new ushort[] { 20000, 30000 }, millivolts.Input);
            Assert.Equal(new ushort[] { 0, 65535 }, millivolts.Output);
        }

        [Fact]
        public void The_voltage_and_output_current_signals_are_in_the_millivolts_and_milliamperes_their_values_have()
        {
            // Build(null) passes no device; only the unit fixed by the signal's builder is read.
            Assert.Equal(Unit.Millivolt, ((INumericSignal)VoltageMeasurementValueSignal.GetBuilder().Build(null)).Unit);
            Assert.Equal(Unit.Milliampere, ((INumericSignal)OutputCurrentMeasurementValueSignal.GetBuilder().Build(null)).Unit);
        }
    }
}
