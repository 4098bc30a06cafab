/*
 * State signal decorator whose builder binds it to "PI_ProcessDataIn_SubIndex6" with the title
 * "SSC 3".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState
{
    public class Ssc3StateSignal : StateSignalDecoratorBase, ISsc3StateSignal
    {
        public Ssc3StateSignal(StateSignal stateSignal) : base(stateSignal)
        {
        }

        /// <summary>
        /// Returns a new builder on each call; here the title is set before the id, the reverse of
        /// the other SSC builders.
        /// </summary>
        public static IDeviceSignalBuilder GetBuilder()
        {
            return new StateSignalBuilder<Ssc3StateSignal>()
                .WithTitle("SSC 3")
                .WithId("PI_ProcessDataIn_SubIndex6");
        }
    }
}
