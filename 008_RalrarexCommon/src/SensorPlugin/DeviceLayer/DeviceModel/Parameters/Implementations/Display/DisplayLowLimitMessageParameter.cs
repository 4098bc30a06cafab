/*
 * Exposes the display's low limit message as a string parameter on the warning messages variable.
 * GetBuilder gives its location and title, and the constructor wraps the built StringParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display
{
    public class DisplayLowLimitMessageParameter : StringParameterDecoratorBase, IDisplayLowLimitMessageParameter
    {
        public DisplayLowLimitMessageParameter(StringParameter parameter) : base(parameter)
        { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Unlike the state parameters beside it, no states are added, so this builder does not
            // limit the value at sub-index 1 to a fixed list.
            return new StringParameterBuilder<DisplayLowLimitMessageParameter>()
                .WithVariableId("V_Display_Warning_Messages")
                .WithSubIndex(1)
                .WithTitle("Low limit message");
        }
    }
}
