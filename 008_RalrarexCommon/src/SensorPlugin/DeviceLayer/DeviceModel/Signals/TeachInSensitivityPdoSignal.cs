/*
 * Boolean PDO signal decorator whose builder sets only the id
 * "P_ProcessDataOutMillvoltPerVolt_SubIndex6"; title and tooltip are left to the builder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo
{
    public class TeachInSensitivityPdoSignal : PdoSignalBase<bool>, ITeachInSensitivitySignal
    {
        public TeachInSensitivityPdoSignal(StateSignal stateSignal, WritableSignal<bool> writableSignal) : base(stateSignal, writableSignal)
        {
        }

        /// <summary>
        /// No title or tooltip is set, so both keep the builder's defaults; each call returns a
        /// fresh builder.
        /// </summary>
        public static IDeviceSignalBuilder GetBuilder()
        {
            return new PdoSignalBuilder<TeachInSensitivityPdoSignal, bool>()
                .WithId("P_ProcessDataOutMillvoltPerVolt_SubIndex6");
        }
    }
}
