using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Flow
{
    /// <summary>
    /// Numeric flow volume, read from the flow speed's subindex 4 of the process data and scaled by
    /// a volume factor.
    /// </summary>
    public class FlowVolumeSignal : NumericSignalDecoratorBase
    {
        public FlowVolumeSignal(NumericSignal signal) : base(signal) { }

        public static INumericSignalBuilder GetBuilder() => new NumericSignalBuilder<FlowVolumeSignal>()
        {
            Title = "Flow volume",
            Id = "V_PD_InT_C_SubIndex4"
        };
    }
}
