/*
 * Exposes the colour used for a high error on the display as a state parameter. It reads
 * V_Display_Error_Indication at sub-index 7, and its states come from a shared extension rather
 * than its own list.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    public class DisplayHighErrorColorParameter : StateParameterDecoratorBase, IDisplayHighErrorColorParameter
    {
        public DisplayHighErrorColorParameter(StateParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // AddDisplayColorParameterStates supplies the raw-value pairs, so this parameter and
            // DisplayHighWarningColorParameter get the same set of colours.
            return new StateParameterBuilder<DisplayHighErrorColorParameter>()
                .WithVariableId("V_Display_Error_Indication")
                .WithSubIndex(0x7)
                .WithTitle("High error color")
                .AddDisplayColorParameterStates();
        }
    }
}
