/*
 * Exposes how the display signals a high error, as a state parameter on V_Display_Error_Indication
 * at sub-index 5. It sits between the limits at 2 and 3 and the colour at 7.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    public class DisplayHighErrorIndicationParameter : StateParameterDecoratorBase, IDisplayHighErrorIndicationParameter
    {
        public DisplayHighErrorIndicationParameter(StateParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The states come from AddDisplayIndicationParameterStates, the same call
            // DisplayHighWarningIndicationParameter uses, so both share one set of choices.
            return new StateParameterBuilder<DisplayHighErrorIndicationParameter>()
                .WithVariableId("V_Display_Error_Indication")
                .WithSubIndex(0x5)
                .WithTitle("High error indication")
                .AddDisplayIndicationParameterStates();
        }
    }
}
