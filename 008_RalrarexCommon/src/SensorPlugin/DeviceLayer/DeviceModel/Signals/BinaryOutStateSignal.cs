/*
 * Decorates a StateSignal as the binary out signal. The class adds no logic of its own; it only
 * supplies the interface type and a builder preset with Id and title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals
{
    public class BinaryOutStateSignal : StateSignalDecoratorBase, IBinaryOutStateSignal
    {
        public BinaryOutStateSignal(StateSignal stateSignal) : base(stateSignal) { }

        public static IDeviceSignalBuilder GetBuilder()
        {
            return new StateSignalBuilder<BinaryOutStateSignal>()
                       .WithId("PI_ProcessDataIn_SubIndex1")
                       .WithTitle("Binary out");
        }
    }
}
