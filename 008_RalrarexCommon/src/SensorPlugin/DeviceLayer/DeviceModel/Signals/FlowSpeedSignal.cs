/*
 * Wraps a NumericSignal as the flow speed signal. Title and Id are preset through an object
 * initializer, and the builder is returned as INumericSignalBuilder rather than
 * IDeviceSignalBuilder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Flow
{
    public class FlowSpeedSignal : NumericSignalDecoratorBase, IFlowSpeedSignal
    {
        public FlowSpeedSignal(NumericSignal signal) : base(signal) { }

        /// <summary>
        /// The initializer assigns Title and Id as properties right after the builder's constructor
        /// runs, instead of through With calls.
        /// </summary>
        public static INumericSignalBuilder GetBuilder() => new NumericSignalBuilder<FlowSpeedSignal>()
        {
            Title = "Flow speed",
            Id = "V_PD_InT_C_SubIndex4"
        };
    }
}
