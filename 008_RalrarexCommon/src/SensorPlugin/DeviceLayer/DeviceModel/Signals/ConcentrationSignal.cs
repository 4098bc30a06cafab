/*
 * Wraps a NumericSignal as the concentration signal. Its builder is given a title but no Id, so a
 * caller that needs an Id sets it on the returned builder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals
{
    public class ConcentrationSignal : NumericSignalDecoratorBase, IConcentrationSignal
    {
        public ConcentrationSignal(NumericSignal signal) : base(signal) { }
        public static IDeviceSignalBuilder GetBuilder()
        {
            return new NumericSignalBuilder<ConcentrationSignal>().WithTitle("Concentration");
        }
    }
}
