/*
 * Describes a maximum temperature setting as a float parameter at sub-index 3 of
 * V_TemperatureAlarmSettings, shown in degrees Celsius. Unlike the long-based parameters beside
 * it, it derives from FloatParameterDecoratorBase and is built with FloatParameterBuilder, so its
 * constructor takes a FloatParameter. GetBuilder sets no title.
 */
using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

public class MaxTemperatureSettingsParameter : FloatParameterDecoratorBase, IMaxTemperatureSettingsParameter
{
    public MaxTemperatureSettingsParameter(FloatParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new FloatParameterBuilder<MaxTemperatureSettingsParameter>()
            .WithVariableId("V_TemperatureAlarmSettings")
            .WithSubIndex(3)
            .WithUnit(Unit.Celsius)
            ;
    }
}
