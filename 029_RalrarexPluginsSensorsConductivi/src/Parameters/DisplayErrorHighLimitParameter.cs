/*
 * Exposes the upper error limit of the display as a float parameter. It reads variable
 * V_Display_Error_Indication at sub-index 3, beside the lower limit at sub-index 2, and formats
 * the value with NumberFormat.General.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    public class DisplayErrorHighLimitParameter : FloatParameterDecoratorBase, IDisplayErrorHighLimitParameter
    {
        public DisplayErrorHighLimitParameter(FloatParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Unlike the state parameters, this builder lists no states, only a number format,
            // because the value is a free float.
            return new FloatParameterBuilder<DisplayErrorHighLimitParameter>()
                .WithVariableId("V_Display_Error_Indication")
                .WithSubIndex(0x3)
                .WithNumberFormat(NumberFormat.General)
                .WithTitle("Error high limit");
        }
    }
}
