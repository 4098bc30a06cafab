/*
 * Defines the float parameter for the display's warning high limit. The constructor wraps an
 * existing FloatParameter through the decorator base, and GetBuilder supplies the variable ID,
 * sub-index, number format and title used to create it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display
{
    using Ralrarex.Common.SensorPlugin.DeviceLayer;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

    public class DisplayWarningHighLimitParameter :
        FloatParameterDecoratorBase,
        IDisplayWarningHighLimitParameter
    {
        public DisplayWarningHighLimitParameter(FloatParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Uses the same variable ID as the warning low limit. Sub-index 3 is the only address
            // detail that separates this entry from the low limit at sub-index 2.
            return new FloatParameterBuilder<DisplayWarningHighLimitParameter>()
                .WithVariableId("V_Display_Warning_Indication")
                .WithSubIndex(3)
                .WithNumberFormat(Ralrarex.Common.Utils.NumberFormat.General)
                .WithTitle("Warning high limit");
        }
    }
}
