/*
 * Defines a float device parameter titled "Alarm", in volts, at sub-index 3 of
 * "V_AnalogOutputSettings". The alarm mode parameter uses sub-index 4 of the same variable.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Alarm;

public class AnalogOutputAlarmVoltageParameter : FloatParameterDecoratorBase, IAnalogOutputAlarmVoltageParameter
{
    public AnalogOutputAlarmVoltageParameter(FloatParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // GetBuilder is static, so a builder can be had without an instance. The constructor only
        // passes the FloatParameter to the base.
        return new FloatParameterBuilder<AnalogOutputAlarmVoltageParameter>()
            .WithVariableId("V_AnalogOutputSettings")
            .WithSubIndex(3)
            .WithTitle("Alarm")
            .WithUnit(Unit.Volt);
    }
}
