namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

/// <summary>
/// Speed 2 lower limit; its range rule comes entirely from the shared lower-limit base class.
/// </summary>
public class CalculatedLowerLimitSpeed2Parameter : CalculatedLowerLimitParameterBase
{
    public CalculatedLowerLimitSpeed2Parameter(CalculatedFloatParameter parameter) : base(parameter)
    { }

    public static IDeviceParameterBuilder GetBuilder() => new CalculatedFloatParameterBuilder<CalculatedLowerLimitSpeed2Parameter>();
}
