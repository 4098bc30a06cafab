/*
 * Wraps a long parameter as the high warning color, using the notification base, with a static
 * builder that maps it to sub-index 7 of the warning indication variable.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display;

public class DisplayHighWarningColorParameter : DisplayNotificationParameterBase, IDisplayHighWarningColorParameter
{
    public DisplayHighWarningColorParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // This mirrors the high error color, which sits at the same sub-index of the error
        // indication variable.
        var builder = new LongParameterBuilder<DisplayHighWarningColorParameter>().WithVariableId("V_Display_Warning_Indication").WithSubIndex(7)
            .WithTitle("High warning color").WithStates<DisplayColorParameterStates>();

        return builder;
    }
}
