/*
 * Wraps a long parameter whose current device state tells how a temperature process value is
 * scaled and measured. Whenever the value changes, the selected state's scale factor and unit are
 * copied onto this parameter, and Dispose removes that subscription before the base is disposed.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public class ProcessValueTemperatureDescriptorParameter : LongParameterDecoratorBase,
        IProcessValueTemperatureDescriptorParameter
    {
        public ProcessValueTemperatureDescriptorParameter(LongParameter parameter)
            : base(parameter)
        {
            // Factor and Unit follow the device only from the first value change on; until then
            // they keep whatever the base set.
            ValueChanged += ProcessValueTemperatureDescriptorParameter_ValueChanged;
        }

        public override void Dispose()
        {
            ValueChanged -= ProcessValueTemperatureDescriptorParameter_ValueChanged;
            base.Dispose();
        }

        private void ProcessValueTemperatureDescriptorParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            // A null state, or a state of any other type, throws here. Every state this parameter
            // can reach must therefore carry a unit and a scale factor.
            var dev = ActualDeviceState as DeviceStateWithUnitAndScaleExponent ?? throw new InvalidCastException("ActualDeviceState");
            Factor = dev.ScaleFactor;
            Unit = dev.Unit;
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // No title or unit is given, because Unit is taken from the device state at run time.
            return new LongParameterBuilder<ProcessValueTemperatureDescriptorParameter>()
            {
                Id = "V_DisplayControlValues",
                SubIndex = 3
            };
        }
    }
}
