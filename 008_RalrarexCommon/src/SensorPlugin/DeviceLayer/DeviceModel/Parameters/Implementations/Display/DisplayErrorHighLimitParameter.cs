/*
 * Wraps a float parameter for the display's error high limit and supplies a static builder that
 * maps it to sub-index 3 of the error indication variable, formatted with one to three decimals.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display;

public class DisplayErrorHighLimitParameter : FloatParameterDecoratorBase, IDisplayErrorHighLimitParameter
{
    public DisplayErrorHighLimitParameter(FloatParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // The low limit shares this variable at sub-index 2, so keep the two indices distinct.
        var builder = new FloatParameterBuilder<DisplayErrorHighLimitParameter>().WithVariableId("V_Display_Error_Indication").WithSubIndex(3)
            .WithNumberFormat(NumberFormat.OneToThreeDecimal).WithTitle("Error high limit");

        return builder;
    }
}
