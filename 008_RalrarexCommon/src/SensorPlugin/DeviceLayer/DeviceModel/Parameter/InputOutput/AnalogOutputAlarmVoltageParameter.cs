/*
 * Exposes the float value at sub-index 3 of V_AnalogOutputSettings, titled Alarm and measured in
 * volts, through IAnalogOutputAlarmVoltageParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    public class AnalogOutputAlarmVoltageParameter : FloatParameterDecoratorBase, IAnalogOutputAlarmVoltageParameter
    {
        public AnalogOutputAlarmVoltageParameter(FloatParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // AnalogOutputAlarmModeParameter reads sub-index 4 of this same variable. The
            // sub-index is the only thing that separates the two values inside it.
            return new FloatParameterBuilder<AnalogOutputAlarmVoltageParameter>()
                .WithVariableId("V_AnalogOutputSettings")
                .WithSubIndex(3)
                .WithTitle("Alarm")
                .WithUnit(Unit.Volt);
        }
    }
}
