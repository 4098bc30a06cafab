/*
 * State signal decorator whose builder binds it to "PI_ProcessDataIn_SubIndex5" with the title
 * "SSC 4".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState
{
    public class Ssc4StateSignal : StateSignalDecoratorBase, ISsc4StateSignal
    {
        public Ssc4StateSignal(StateSignal stateSignal) : base(stateSignal)
        {
        }

        /// <summary>
        /// Returns a new builder on each call; the id differs from those of the other SSC signals.
        /// </summary>
        public static IDeviceSignalBuilder GetBuilder()
        {
            return new StateSignalBuilder<Ssc4StateSignal>()
                .WithId("PI_ProcessDataIn_SubIndex5")
                .WithTitle("SSC 4");
        }
    }
}
