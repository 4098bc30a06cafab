/*
 * State signal decorator whose builder binds it to "PI_ProcessDataIn_SubIndex10" with the title
 * "SSC 1".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState
{
    public class Ssc1StateSignal : StateSignalDecoratorBase, ISsc1StateSignal
    {
        public Ssc1StateSignal(StateSignal stateSignal) : base(stateSignal)
        {
        }

        /// <summary>
        /// Returns a new builder on each call; the id differs from those of the other SSC signals.
        /// </summary>
        public static IDeviceSignalBuilder GetBuilder()
        {
            return new StateSignalBuilder<Ssc1StateSignal>()
                .WithId("PI_ProcessDataIn_SubIndex10")
                .WithTitle("SSC 1");
        }
    }
}
