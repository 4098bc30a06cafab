/*
 * Wraps a NumericSignal as the distance signal under IDistanceSignal. A builder is preset with the
 * title "Distance" and an Id, and all other members are forwarded by the base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Distance
{
    public class DistanceSignal : NumericSignalDecoratorBase, IDistanceSignal
    {
        public DistanceSignal(NumericSignal numericSignal) : base(numericSignal) { }

        public static IDeviceSignalBuilder GetBuilder()
        {
            // DistanceValueSignal uses the same title, so the interface type, not the title, tells
            // the two apart.
            return new NumericSignalBuilder<DistanceSignal>().WithTitle("Distance").WithId("PI_ProcessDataIn_SubIndex9");
        }
    }
}
