/*
 * Exposes the colour used for a high warning on the display as a state parameter. It reads
 * V_Display_Warning_Indication at sub-index 7, the same sub-index the high error colour uses on
 * its own variable.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    public class DisplayHighWarningColorParameter : StateParameterDecoratorBase, IDisplayHighWarningColorParameter
    {
        public DisplayHighWarningColorParameter(StateParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // AddDisplayColorParameterStates supplies the states, so this parameter and
            // DisplayHighErrorColorParameter offer the same colour set.
            return new StateParameterBuilder<DisplayHighWarningColorParameter>()
                .WithVariableId("V_Display_Warning_Indication")
                .WithSubIndex(0x7)
                .WithTitle("High warning color")
                .AddDisplayColorParameterStates();
        }
    }
}
