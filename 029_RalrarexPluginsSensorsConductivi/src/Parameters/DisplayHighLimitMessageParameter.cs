/*
 * Exposes the text shown for the high limit as a string parameter. It reads variable
 * V_Display_Warning_Messages at sub-index 2, and its constructor forwards the wrapped
 * StringParameter to the decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    public class DisplayHighLimitMessageParameter : StringParameterDecoratorBase, IDisplayHighLimitMessageParameter
    {
        public DisplayHighLimitMessageParameter(StringParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // No states or number format are configured here, since the builder only locates the
            // string by variable ID and sub-index and gives it a title.
            return new StringParameterBuilder<DisplayHighLimitMessageParameter>()
                .WithVariableId("V_Display_Warning_Messages")
                .WithSubIndex(0x2)
                .WithTitle("High limit message");
        }
    }
}
