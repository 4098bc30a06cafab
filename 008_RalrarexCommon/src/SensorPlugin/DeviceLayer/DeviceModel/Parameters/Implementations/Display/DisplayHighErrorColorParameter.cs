/*
 * Wraps a long parameter as the display's high error color, using the notification base, and
 * offers a static builder that maps it to sub-index 7 of the error indication variable.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display;

public class DisplayHighErrorColorParameter : DisplayNotificationParameterBase, IDisplayHighErrorColorParameter
{
    public DisplayHighErrorColorParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Allowed values come from the DisplayColorParameterStates type, the same set the high
        // warning color uses.
        var builder = new LongParameterBuilder<DisplayHighErrorColorParameter>().WithVariableId("V_Display_Error_Indication").WithSubIndex(7)
            .WithTitle("High error color").WithStates<DisplayColorParameterStates>();

        return builder;
    }
}
