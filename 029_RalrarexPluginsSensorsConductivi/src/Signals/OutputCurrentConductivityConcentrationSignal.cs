/*
 * Decorates a numeric signal as the output current of the conductivity or concentration output, in
 * milliamperes.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using JetBrains.Annotations;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Conductivity.Signals
{
    public class OutputCurrentConductivityConcentrationSignal : NumericSignalDecoratorBase,
        IOutputCurrentConductivityConcentrationSignal
    {
        public OutputCurrentConductivityConcentrationSignal([NotNull] NumericSignal signal)
            : base(signal)
        {
        }

        public static IDeviceSignalBuilder GetBuilder()
        {
            // The cast to double makes 1/1000 a floating-point division that gives 0.001. Without
            // the cast, integer division would give 0, and the factor would be 0.
            return new NumericSignalBuilder<OutputCurrentConductivityConcentrationSignal>().WithFactor((double) 1/1000)
                .WithUnit(Unit.Milliampere);
        }
    }
}
