/*
 * Wraps a StringParameter as the message parameter by handing it to the decorator base. GetBuilder
 * returns a new StringParameterBuilder typed to this class, whose variable id and display title
 * are both "Message".
 */
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

public class MessageParameter : StringParameterDecoratorBase, IMessageParameter
{
    public MessageParameter(StringParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new StringParameterBuilder<MessageParameter>()
            .WithVariableId("Message")
            .WithTitle("Message");
    }
}
