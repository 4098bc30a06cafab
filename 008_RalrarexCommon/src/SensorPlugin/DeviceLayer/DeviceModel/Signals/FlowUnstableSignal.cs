/*
 * Decorates a StateSignal as the flow unstable signal. Its builder is created with Title and Id
 * assigned in an object initializer, and all state members are forwarded by
 * StateSignalDecoratorBase.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Flow
{
    public class FlowUnstableSignal : StateSignalDecoratorBase, IFlowUnstableSignal, IStateSignal
    {
        public FlowUnstableSignal(StateSignal stateSignal) : base(stateSignal) { }

        /// <summary>
        /// Expression-bodied, so each access constructs a new builder.
        /// </summary>
        public static IDeviceSignalBuilder GetBuilder() => new StateSignalBuilder<FlowUnstableSignal>()
        {
            Title = "Flow unstable",
            Id = "V_PD_InT_C_SubIndex3"
        };
    }
}
