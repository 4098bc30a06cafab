/*
 * Boolean PDO signal decorator whose builder binds it to "PO_ProcessDataOut_SubIndex1" with the
 * title "Trigger".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals
{
    public class TriggerPdoSignal : PdoSignalBase<bool>, ITriggerSignal
    {
        public TriggerPdoSignal(StateSignal stateSignal, WritableSignal<bool> writableSignal) : base(stateSignal, writableSignal)
        {
        }

        /// <summary>
        /// Returns a new builder on each call; all signal behaviour comes from
        /// PdoSignalBase&lt;bool&gt;.
        /// </summary>
        public static IDeviceSignalBuilder GetBuilder()
        {
            return new PdoSignalBuilder<TriggerPdoSignal, bool>()
                .WithId( "PO_ProcessDataOut_SubIndex1")
                .WithTitle("Trigger");
        }
    }
}
