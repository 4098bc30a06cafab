/*
 * Declares a string parameter that wraps the device variable "SerialNumber" under the title
 * "Serial number". It adds no behaviour beyond the base string decorator.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters;

public class SerialNumberParameter : StringParameterDecoratorBase
{
    public SerialNumberParameter(StringParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
        => new StringParameterBuilder<SerialNumberParameter>()
            .WithVariableId("SerialNumber")
            .WithTitle("Serial number");
}
