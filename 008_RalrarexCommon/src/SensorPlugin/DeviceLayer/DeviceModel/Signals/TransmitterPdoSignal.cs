/*
 * Boolean PDO signal decorator whose builder binds it to "PO_ProcessDataOut_SubIndex2" with the
 * title "Transmitter".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo
{
    public class TransmitterPdoSignal : PdoSignalBase<bool>, ITransmitterSignal
    {
        public TransmitterPdoSignal(StateSignal stateSignal, WritableSignal<bool> writableSignal) : base(stateSignal, writableSignal)
        {
        }

        /// <summary>
        /// Returns a new builder on each call; ScaleSignal uses the same title text with a
        /// different id.
        /// </summary>
        public static IDeviceSignalBuilder GetBuilder()
        {
            return new PdoSignalBuilder<TransmitterPdoSignal, bool>()
                .WithId("PO_ProcessDataOut_SubIndex2")
                .WithTitle("Transmitter");
        }
    }
}
