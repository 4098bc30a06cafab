/*
 * Declares a string parameter bound to the device variable "ApplicationTag" and titled
 * "Application tag". It only wraps the base string decorator and sets no states or format.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters;

public class TagParameter : StringParameterDecoratorBase
{
    public TagParameter(StringParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
        => new StringParameterBuilder<TagParameter>()
            .WithVariableId("ApplicationTag")
            .WithTitle("Application tag");
}
