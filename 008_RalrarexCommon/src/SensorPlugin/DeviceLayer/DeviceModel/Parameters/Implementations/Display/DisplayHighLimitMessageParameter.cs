/*
 * Wraps a string parameter as the display's high limit message and provides a static builder that
 * maps it to sub-index 2 of the warning messages variable.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display;

public class DisplayHighLimitMessageParameter : StringParameterDecoratorBase, IDisplayHighLimitMessageParameter
{
    public DisplayHighLimitMessageParameter(StringParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Unlike the limit and indication entries, this one reads a separate warning messages
        // variable and sets no number format or states.
        var builder = new StringParameterBuilder<DisplayHighLimitMessageParameter>().WithVariableId("V_Display_Warning_Messages").WithSubIndex(2)
            .WithTitle("High limit message");

        return builder;
    }
}
