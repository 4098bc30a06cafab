/*
 * Wraps a long parameter as the high warning indication, using the indicator base, with a static
 * builder that maps it to sub-index 5 of the warning indication variable.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display;

public class DisplayHighWarningIndicationParameter : DisplayNotificationIndicatorParameterBase, IDisplayHighWarningIndicationParameter
{
    public DisplayHighWarningIndicationParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Sub-index 5 here parallels the high error indication, and the color entries sit at
        // sub-index 7 of each indication variable.
        var builder = new LongParameterBuilder<DisplayHighWarningIndicationParameter>().WithVariableId("V_Display_Warning_Indication").WithSubIndex(5)
            .WithTitle("High warning indication").WithOverwritingStates(GetDisplayIndicationStates());

        return builder;
    }
}
