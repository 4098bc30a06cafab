/*
 * Shows the Message device string through the shared packed-ASCII calculated base, with
 * MessageParameter as its source and the title "Message".
 */
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters.Base;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters
{
    public class MessageCalculatedParameter : PackedAsciiStringCalculatedParameterBase<MessageParameter>
    {
        public MessageCalculatedParameter(CalculatedStringParameter parameter) : base(parameter, 1)
        {
        }

        public static new IDeviceParameterBuilder GetBuilder()
        {
            // The builder names MessageParameter as the source explicitly. That choice matches the
            // generic argument given to the base class.
            return new CalculatedStringParameterBuilder<MessageCalculatedParameter>().WithSourceParameter<MessageParameter>().WithTitle("Message");
        }
    }
}
