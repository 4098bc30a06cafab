/*
 * Groups four device signals in public fields: one numeric measurement and three state signals,
 * each null until assigned.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;

namespace Ralrarex.Plugins.Sensors.PP20x
{
    public class SignalCollection
    {
        public INumericSignal MeasurementSignal;
        public IStateSignal Ssc1StateSignal;
        public IStateSignal Ssc2StateSignal;
        public IStateSignal AlarmStateSignal;
    }
}
