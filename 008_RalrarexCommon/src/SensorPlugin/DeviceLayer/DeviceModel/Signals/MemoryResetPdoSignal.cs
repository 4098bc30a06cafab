/*
 * Pairs a StateSignal with a WritableSignal<bool> through PdoSignalBase<bool> as the memory reset
 * signal. Its builder is preset with an Id only and no title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo
{
    public class MemoryResetPdoSignal : PdoSignalBase<bool>, IMemoryResetSignal
    {
        public MemoryResetPdoSignal(StateSignal stateSignal, WritableSignal<bool> writableSignal) : base(
            stateSignal, writableSignal) { }

        /// <summary>
        /// Because no title is given, any title must be set by the caller on the returned builder.
        /// </summary>
        public static IDeviceSignalBuilder GetBuilder()
        {
            return new PdoSignalBuilder<MemoryResetPdoSignal, bool>().WithId("P_ProcessDataOutMillvoltPerVolt_SubIndex5");
        }
    }
}
