/*
 * Exposes the display's low error indication as a state parameter. GetBuilder says where it lives,
 * and the constructor wraps the built StateParameter through the decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display
{
    public class DisplayLowErrorIndicationParameter : StateParameterDecoratorBase, IDisplayLowErrorIndicationParameter
    {
        public DisplayLowErrorIndicationParameter(StateParameter parameter) : base(parameter)
        { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Shares V_Display_Error_Indication with the low error colour, which sits at sub-index
            // 6. The states come from AddDisplayIndicationParameterStates, the same extension the
            // low warning indication uses, so both offer the same set.
            return new StateParameterBuilder<DisplayLowErrorIndicationParameter>()
                .WithVariableId("V_Display_Error_Indication")
                .WithSubIndex(4)
                .WithTitle("Low error indication")
                .AddDisplayIndicationParameterStates();
        }
    }
}
