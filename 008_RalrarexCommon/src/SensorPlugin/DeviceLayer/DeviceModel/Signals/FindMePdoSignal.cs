/*
 * Pairs a StateSignal with a WritableSignal<bool> through PdoSignalBase<bool> to act as the find
 * me signal. A builder presets the title and Id for creating it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo
{
    public class FindMePdoSignal : PdoSignalBase<bool>, IFindMeSignal
    {
        /// <summary>
        /// Both signals are passed straight to the base; no validation happens here.
        /// </summary>
        public FindMePdoSignal(StateSignal stateSignal, WritableSignal<bool> writableSignal) : base(
            stateSignal, writableSignal) { }

        public static IDeviceSignalBuilder GetBuilder()
        {            
            return new PdoSignalBuilder<FindMePdoSignal, bool>().WithTitle("Find me").WithId("PO_ProcessDataOut_SubIndex1");
        }
    }
}
