/*
 * Builds the measured pressure signal, whose id text matches the raw pressure parameter's variable
 * id. Its scaling factor comes from PressureSignalScalingFactorParameter. Its unit comes from
 * PressureUnitParameter, the same unit source that the calculated pressure parameter uses.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Signals
{
    public class PressureValueSignal(NumericSignal numericSignal) : NumericSignalDecoratorBase(numericSignal),
        IMeasurementValueSignal
    {
        public static IDeviceSignalBuilder GetBuilder()
        {
            return new NumericSignalBuilder<PressureValueSignal>()
                .WithId("Actual pressure value (calculated)")
                .WithTitle("Pressure")
                .WithNumberFormat(NumberFormat.FiveDecimal)
                .WithFactorProvidingParameter<PressureSignalScalingFactorParameter>()
                .WithUnitProvidingParameter<PressureUnitParameter>();
        }
    }
}
