using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;


/// <summary>
/// Whether the device took its configuration: the variable the sensor's description flags as config-successful, which the model names.
/// </summary>
public class ConfigSuccessfulParameter : LongParameterDecoratorBase
{
    public ConfigSuccessfulParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<ConfigSuccessfulParameter>()
            .WithTitle("Configuration successful");
}
