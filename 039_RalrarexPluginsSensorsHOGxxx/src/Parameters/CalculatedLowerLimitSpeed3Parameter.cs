namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

/// <summary>
/// Speed 3 lower limit; its range rule comes entirely from the shared lower-limit base class.
/// </summary>
public class CalculatedLowerLimitSpeed3Parameter : CalculatedLowerLimitParameterBase
{
    public CalculatedLowerLimitSpeed3Parameter(CalculatedFloatParameter parameter) : base(parameter)
    { }

    public static IDeviceParameterBuilder GetBuilder() => new CalculatedFloatParameterBuilder<CalculatedLowerLimitSpeed3Parameter>();
}
