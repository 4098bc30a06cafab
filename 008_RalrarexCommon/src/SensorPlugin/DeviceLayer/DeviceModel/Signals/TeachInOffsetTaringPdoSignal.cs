/*
 * Boolean PDO signal decorator whose builder sets only the id
 * "P_ProcessDataOutMillvoltPerVolt_SubIndex4"; title and tooltip are left to the builder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo
{
    public class TeachInOffsetTaringPdoSignal : PdoSignalBase<bool>, ITeachInOffsetTaringSignal
    {
        public TeachInOffsetTaringPdoSignal(StateSignal stateSignal, WritableSignal<bool> writableSignal) : base(stateSignal, writableSignal)
        {
        }

        /// <summary>
        /// Neither WithTitle nor WithToolTip is called, so both keep the builder's defaults; a new
        /// builder is returned on each call.
        /// </summary>
        public static IDeviceSignalBuilder GetBuilder()
        {
            return new PdoSignalBuilder<TeachInOffsetTaringPdoSignal, bool>()
                .WithId("P_ProcessDataOutMillvoltPerVolt_SubIndex4");
        }
    }
}
