/*
 * Declares the raw application tag as a string parameter on variable id "ApplicationTag".
 * TagCalculatedParameter names it as its source, and both use the title "Application tag".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters;

public class TagParameter : StringParameterDecoratorBase
{
    public TagParameter(StringParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new StringParameterBuilder<TagParameter>()
            .WithVariableId("ApplicationTag")
            .WithTitle("Application tag");
    }
}
