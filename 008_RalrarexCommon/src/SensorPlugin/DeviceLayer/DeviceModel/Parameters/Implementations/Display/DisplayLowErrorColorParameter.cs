/*
 * Exposes the display's low error colour as a state parameter. GetBuilder says where it lives on
 * the device, and the constructor hands the built StateParameter to the decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display
{
    public class DisplayLowErrorColorParameter : StateParameterDecoratorBase, IDisplayLowErrorColorParameter
    {
        public DisplayLowErrorColorParameter(StateParameter parameter) : base(parameter)
        { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 6 of the error indication variable, while the low error indication uses
            // sub-index 4 of the same variable. The colour choices come from the shared
            // AddDisplayColorParameterStates extension rather than being listed here.
            return new StateParameterBuilder<DisplayLowErrorColorParameter>()
                .WithVariableId("V_Display_Error_Indication")
                .WithSubIndex(6)
                .WithTitle("Low error color")
                .AddDisplayColorParameterStates();
        }
    }
}
