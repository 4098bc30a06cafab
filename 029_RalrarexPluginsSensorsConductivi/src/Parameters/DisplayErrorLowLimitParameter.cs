/*
 * Exposes the lower error limit of the display as a float parameter. It reads variable
 * V_Display_Error_Indication at sub-index 2, one below the high limit at sub-index 3, and formats
 * it with NumberFormat.General.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    public class DisplayErrorLowLimitParameter : FloatParameterDecoratorBase, IDisplayErrorLowLimitParameter
    {
        public DisplayErrorLowLimitParameter(FloatParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The sub-index alone tells this entry apart from the other error-indication
            // parameters that share the variable ID.
            return new FloatParameterBuilder<DisplayErrorLowLimitParameter>()
                .WithVariableId("V_Display_Error_Indication")
                .WithSubIndex(0x2)
                .WithNumberFormat(NumberFormat.General)
                .WithTitle("Error low limit");
        }
    }
}
