/*
 * Wraps a float parameter for the display's error low limit and supplies a static builder that
 * maps it to sub-index 2 of the error indication variable, with one to three decimals.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display;

public class DisplayErrorLowLimitParameter : FloatParameterDecoratorBase, IDisplayErrorLowLimitParameter
{
    public DisplayErrorLowLimitParameter(FloatParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // In this variable, sub-index 3 is the high limit, and sub-indices 5 and 7 are the high
        // error indication and color.
        var builder = new FloatParameterBuilder<DisplayErrorLowLimitParameter>().WithVariableId("V_Display_Error_Indication").WithSubIndex(2)
            .WithNumberFormat(NumberFormat.OneToThreeDecimal).WithTitle("Error low limit");

        return builder;
    }
}
