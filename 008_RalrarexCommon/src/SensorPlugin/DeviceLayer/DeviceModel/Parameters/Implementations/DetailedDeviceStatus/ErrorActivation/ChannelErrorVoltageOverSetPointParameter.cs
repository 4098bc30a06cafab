using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus.ErrorActivation;

/// <summary>
/// Whether the device reports this error: flag 6 of the error activations (V_ParamErrorActivation),
/// in the order the diagnosis group lists them.
/// </summary>
public class ChannelErrorVoltageOverSetPointParameter(BooleanParameter parameter) : BooleanParameterDecoratorBase(parameter), IChannelErrorVoltageOverSetPointParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new BoolParameterBuilder<ChannelErrorVoltageOverSetPointParameter>
        {
            Id = "V_ParamErrorActivation", SubIndex = 6, Title = "Channel error voltage over set point"
        };
    }
}
