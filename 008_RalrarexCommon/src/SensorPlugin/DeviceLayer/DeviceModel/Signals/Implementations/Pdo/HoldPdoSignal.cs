using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo
{
    /// <summary>
    /// Writable boolean on process-data-out sub-index 1 that holds the measured value, in the form
    /// of FindMePdoSignal; models with scale and hold put find me and transducer behind it.
    /// </summary>
    public class HoldPdoSignal : PdoSignalBase<bool>, IHoldSignal
    {
        public HoldPdoSignal(StateSignal stateSignal, WritableSignal<bool> writableSignal) : base(
            stateSignal, writableSignal) { }

        public static IDeviceSignalBuilder GetBuilder()
        {
            return new PdoSignalBuilder<HoldPdoSignal, bool>().WithTitle("Hold").WithId("PO_ProcessDataOut_SubIndex1");
        }
    }
}
