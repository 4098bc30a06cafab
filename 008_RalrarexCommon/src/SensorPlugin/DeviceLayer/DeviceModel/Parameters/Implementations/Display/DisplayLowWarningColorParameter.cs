/*
 * Exposes the display's low warning colour as a state parameter. GetBuilder says where it lives,
 * and the constructor wraps the built StateParameter through the decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display
{
    public class DisplayLowWarningColorParameter : StateParameterDecoratorBase, IDisplayLowWarningColorParameter
    {
        public DisplayLowWarningColorParameter(StateParameter parameter) : base(parameter)
        { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Mirrors the low error colour with the same sub-index 6 and the same colour states,
            // but on V_Display_Warning_Indication. The low warning indication sits at sub-index 4
            // of that variable.
            return new StateParameterBuilder<DisplayLowWarningColorParameter>()
                .WithVariableId("V_Display_Warning_Indication")
                .WithSubIndex(6)
                .WithTitle("Low warning color")
                .AddDisplayColorParameterStates();
        }
    }
}
