using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus.ErrorActivation;

/// <summary>
/// Whether the device reports this error: flag 7 of the error activations (V_ParamErrorActivation),
/// in the order the diagnosis group lists them.
/// </summary>
public class ChannelErrorVoltageUnderSetPointParameter(BooleanParameter parameter) : BooleanParameterDecoratorBase(parameter), IChannelErrorVoltageUnderSetPointParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new BoolParameterBuilder<ChannelErrorVoltageUnderSetPointParameter>
        {
            Id = "V_ParamErrorActivation", SubIndex = 7, Title = "Channel error voltage under set point"
        };
    }
}
