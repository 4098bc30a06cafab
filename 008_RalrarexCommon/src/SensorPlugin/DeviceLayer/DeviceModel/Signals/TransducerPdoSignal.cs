/*
 * Boolean PDO signal decorator whose builder binds it to "PO_ProcessDataOut_SubIndex3" with the
 * title "Transducer".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo
{
    public class TransducerPdoSignal : PdoSignalBase<bool>, ITransducerSignal
    {
        public TransducerPdoSignal(StateSignal stateSignal, WritableSignal<bool> writableSignal) : base(stateSignal, writableSignal)
        {
        }

        /// <summary>
        /// Returns a new builder on each call; reading, writing and device handling are inherited
        /// from PdoSignalBase&lt;bool&gt;.
        /// </summary>
        public static IDeviceSignalBuilder GetBuilder()
        {
            return new PdoSignalBuilder<TransducerPdoSignal, bool>()
                .WithId("PO_ProcessDataOut_SubIndex3")
                .WithTitle("Transducer");
        }
    }
}
