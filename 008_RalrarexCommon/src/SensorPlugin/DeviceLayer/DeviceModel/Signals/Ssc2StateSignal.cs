/*
 * State signal decorator whose builder binds it to "PI_ProcessDataIn_SubIndex9" with the title
 * "SSC 2".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState
{
    public class Ssc2StateSignal : StateSignalDecoratorBase, ISsc2StateSignal
    {
        public Ssc2StateSignal(StateSignal stateSignal) : base(stateSignal)
        {
        }

        /// <summary>
        /// Returns a new builder on each call; the id differs from those of the other SSC signals.
        /// </summary>
        public static IDeviceSignalBuilder GetBuilder()
        {
            return new StateSignalBuilder<Ssc2StateSignal>()
                .WithId("PI_ProcessDataIn_SubIndex9")
                .WithTitle("SSC 2");
        }
    }
}
