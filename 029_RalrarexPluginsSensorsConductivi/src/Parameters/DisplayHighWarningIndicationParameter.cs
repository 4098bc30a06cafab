/*
 * Exposes how the display signals a high warning, as a state parameter on
 * V_Display_Warning_Indication at sub-index 5. This matches the layout of the error-indication
 * variable, where the indication also sits at 5.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    public class DisplayHighWarningIndicationParameter : StateParameterDecoratorBase, IDisplayHighWarningIndicationParameter
    {
        public DisplayHighWarningIndicationParameter(StateParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The states come from AddDisplayIndicationParameterStates, shared with
            // DisplayHighErrorIndicationParameter, so a change in that extension affects both.
            return new StateParameterBuilder<DisplayHighWarningIndicationParameter>()
                .WithVariableId("V_Display_Warning_Indication")
                .WithSubIndex(0x5)
                .WithTitle("High warning indication")
                .AddDisplayIndicationParameterStates();
        }
    }
}
