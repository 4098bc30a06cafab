/*
 * Wraps a long parameter as the high error indication, using the indicator base, with a static
 * builder that maps it to sub-index 5 of the error indication variable.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display;

public class DisplayHighErrorIndicationParameter : DisplayNotificationIndicatorParameterBase, IDisplayHighErrorIndicationParameter
{
    public DisplayHighErrorIndicationParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // GetDisplayIndicationStates is a static member of the class hierarchy, since it is called
        // unqualified from this static method, and the high warning indication passes the same
        // list.
        var builder = new LongParameterBuilder<DisplayHighErrorIndicationParameter>().WithVariableId("V_Display_Error_Indication").WithSubIndex(5)
            .WithTitle("High error indication").WithOverwritingStates(GetDisplayIndicationStates());

        return builder;
    }
}
