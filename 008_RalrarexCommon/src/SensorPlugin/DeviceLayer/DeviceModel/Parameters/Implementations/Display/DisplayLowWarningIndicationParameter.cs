/*
 * Exposes the display's low warning indication as a state parameter. GetBuilder says where it
 * lives, and the constructor wraps the built StateParameter through the decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display
{
    public class DisplayLowWarningIndicationParameter : StateParameterDecoratorBase, IDisplayLowWarningIndicationParameter
    {
        public DisplayLowWarningIndicationParameter(StateParameter parameter) : base(parameter)
        { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Mirrors the low error indication on the warning variable: sub-index 4 here, with
            // sub-index 6 holding the low warning colour. The indication states come from the same
            // shared extension.
            return new StateParameterBuilder<DisplayLowWarningIndicationParameter>()
                .WithVariableId("V_Display_Warning_Indication")
                .WithSubIndex(4)
                .WithTitle("Low warning indication")
                .AddDisplayIndicationParameterStates();
        }
    }
}
