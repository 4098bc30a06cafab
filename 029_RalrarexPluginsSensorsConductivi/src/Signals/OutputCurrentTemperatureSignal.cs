/*
 * Decorates a numeric signal as the output current of the temperature output, in milliamperes.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using JetBrains.Annotations;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Conductivity.Signals
{
    public class OutputCurrentTemperatureSignal : NumericSignalDecoratorBase, IOutputCurrentTemperatureSignal
    {
        public OutputCurrentTemperatureSignal([NotNull] NumericSignal signal)
            : base(signal)
        {
        }

        public static IDeviceSignalBuilder GetBuilder()
        {
            // Uses the same 0.001 factor and milliampere unit as
            // OutputCurrentConductivityConcentrationSignal, so both current outputs use one scale.
            return new NumericSignalBuilder<OutputCurrentTemperatureSignal>().WithFactor((double) 1/1000)
                .WithUnit(Unit.Milliampere);
        }
    }
}
