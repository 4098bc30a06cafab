/*
 * Builds the measured cell temperature signal, whose id text matches the raw temperature
 * parameter's variable id. Its unit is taken from TemperatureUnitParameter. It attaches a
 * MeasurementTemperatureConverter as a parameter-based converter, where the pressure signal uses a
 * factor-providing parameter instead.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Signals
{
    public class TemperatureValueSignal(NumericSignal numericSignal) : NumericSignalDecoratorBase(numericSignal),
        IMeasurementValueSignal
    {
        public static IDeviceSignalBuilder GetBuilder()
        {
            return new NumericSignalBuilder<TemperatureValueSignal>()
                .WithId("Actual cell temperature value (calculated)")
                .WithTitle("Temperature")
                .WithUnitProvidingParameter<TemperatureUnitParameter>()
                .WithParameterBasedConverter(new Parameters.MeasurementTemperatureConverter());
        }
    }
}
