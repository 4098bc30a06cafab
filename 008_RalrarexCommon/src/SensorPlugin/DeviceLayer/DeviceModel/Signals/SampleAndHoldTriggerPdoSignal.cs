/*
 * Boolean PDO signal decorator whose builder sets the id
 * "P_ProcessDataOutMillvoltPerVolt_SubIndex3" and a tooltip.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo
{
    public class SampleAndHoldTriggerPdoSignal : PdoSignalBase<bool>, ISampleAndHoldTriggerSignal
    {
        public SampleAndHoldTriggerPdoSignal(StateSignal stateSignal, WritableSignal<bool> writableSignal) : base(stateSignal, writableSignal)
        {
        }

        /// <summary>
        /// Only WithToolTip is called, not WithTitle, so the title is whatever the builder leaves
        /// by default; a new builder is returned on each call.
        /// </summary>
        public static IDeviceSignalBuilder GetBuilder()
        {
            return new PdoSignalBuilder<SampleAndHoldTriggerPdoSignal, bool>()
                .WithId("P_ProcessDataOutMillvoltPerVolt_SubIndex3")
                .WithToolTip("Sample & hold trigger");
        }
    }
}
