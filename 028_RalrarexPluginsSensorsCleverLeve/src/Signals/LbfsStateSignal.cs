/*
 * Decorates a NumericSignal as the device's state signal, and GetBuilder supplies a builder that
 * creates this type under the signal id "States".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Signals {
    public class LbfsStateSignal : NumericSignalDecoratorBase {

        public LbfsStateSignal(NumericSignal stateSignal) : base(stateSignal) {

        }

        public static IDeviceSignalBuilder GetBuilder() => new NumericSignalBuilder<LbfsStateSignal>().WithId("States");

    }
}
