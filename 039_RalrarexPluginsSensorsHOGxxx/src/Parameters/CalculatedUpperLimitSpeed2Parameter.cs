/*
 * Speed 2 variant of the calculated upper limit. All limiter logic comes from
 * CalculatedUpperLimitParameterBase, and the static builder creates instances through the
 * calculated float builder.
 */
namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

public class CalculatedUpperLimitSpeed2Parameter : CalculatedUpperLimitParameterBase
{
    public CalculatedUpperLimitSpeed2Parameter(CalculatedFloatParameter parameter) : base(parameter)
    { }

    public static IDeviceParameterBuilder GetBuilder() => new CalculatedFloatParameterBuilder<CalculatedUpperLimitSpeed2Parameter>();
}
