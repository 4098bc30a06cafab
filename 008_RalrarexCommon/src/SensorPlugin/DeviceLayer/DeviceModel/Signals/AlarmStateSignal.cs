/*
 * Exposes a StateSignal under the alarm signal interface through StateSignalDecoratorBase. A
 * builder is preset with Id and title, and nothing is added beyond the wrapped signal.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc
{
    public class AlarmStateSignal : StateSignalDecoratorBase, IAlarmStateSignal
    {
        public AlarmStateSignal(StateSignal stateSignal) : base(stateSignal) { }

        /// <summary>
        /// A new builder is created on each call, so presets are never shared between callers.
        /// </summary>
        public static IDeviceSignalBuilder GetBuilder()
        {
            return new StateSignalBuilder<AlarmStateSignal>()
                       .WithId("PI_ProcessDataIn_SubIndex7")
                       .WithTitle("Alarm");
        }
    }
}
