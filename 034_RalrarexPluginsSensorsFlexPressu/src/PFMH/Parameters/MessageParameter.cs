/*
 * Wraps the raw string device variable "Message" and builds it with the same text as variable id
 * and title. MessageCalculatedParameter names it as its source parameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters
{
    public class MessageParameter : StringParameterDecoratorBase
    {
        public MessageParameter(StringParameter parameter) : base(parameter)
        {
        }
        
        public static new IDeviceParameterBuilder GetBuilder()
        {
            return new StringParameterBuilder<MessageParameter>().WithVariableId("Message").WithTitle("Message");
        }
    }
}
