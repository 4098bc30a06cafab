/*
 * Wraps a NumericSignal as the conductivity signal. Only the title is preset on the builder, so
 * any Id has to be added by the caller on the returned builder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals
{
    public class ConductivitySignal : NumericSignalDecoratorBase, IConductivitySignal
    {
        public ConductivitySignal(NumericSignal signal) : base(signal) { }

        public static IDeviceSignalBuilder GetBuilder()
        {
            return new NumericSignalBuilder<ConductivitySignal>().WithTitle("Conductivity");
        }
    }
}
