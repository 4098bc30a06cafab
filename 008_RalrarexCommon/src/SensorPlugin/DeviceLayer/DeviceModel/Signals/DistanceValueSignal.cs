/*
 * Wraps a NumericSignal as the distance value signal under IDistanceValueSignal. The builder is
 * preset with an Id and the title "Distance", and everything else is forwarded by
 * NumericSignalDecoratorBase.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Distance
{
    public class DistanceValueSignal : NumericSignalDecoratorBase, IDistanceValueSignal
    {
        public DistanceValueSignal(NumericSignal numericSignal) : base(numericSignal) { }

        /// <summary>
        /// Returns a fresh fluent builder per call.
        /// </summary>
        public static IDeviceSignalBuilder GetBuilder()
        {
            return new NumericSignalBuilder<DistanceValueSignal>()
                       .WithId("PI_ProcessDataIn_SubIndex1")
                       .WithTitle("Distance");
        }
    }
}
