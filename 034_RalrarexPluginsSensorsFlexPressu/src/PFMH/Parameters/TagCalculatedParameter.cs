/*
 * Presents the application tag as a calculated string derived from TagParameter through the
 * packed-ASCII calculated base. TagParameter is named both as the generic argument and as the
 * builder's source parameter. The constructor passes the fixed values 2 and 8 on to the base.
 */
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters.Base;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters;

public class TagCalculatedParameter : PackedAsciiStringCalculatedParameterBase<TagParameter>
{
    public TagCalculatedParameter(CalculatedStringParameter parameter) :
        base(parameter, 2, 8)
    {
    }

    public static IDeviceParameterBuilder GetBuilder() =>
        new CalculatedStringParameterBuilder<TagCalculatedParameter>()
            .WithSourceParameter<TagParameter>()
            .WithTitle("Application tag")
        ;
}
