/*
 * State signal decorator whose builder binds it to "PI_ProcessDataIn_SubIndex2" with the title
 * "Stability".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals
{
    public class StabilityStateSignal : StateSignalDecoratorBase, IStabilityStateSignal
    {
        public StabilityStateSignal(StateSignal stateSignal) : base(stateSignal)
        {
        }

        /// <summary>
        /// Returns a new builder on each call; all behaviour is inherited.
        /// </summary>
        public static IDeviceSignalBuilder GetBuilder()
        {
            return new StateSignalBuilder<StabilityStateSignal>()
                .WithId("PI_ProcessDataIn_SubIndex2")
                .WithTitle("Stability");
        }
    }
}
