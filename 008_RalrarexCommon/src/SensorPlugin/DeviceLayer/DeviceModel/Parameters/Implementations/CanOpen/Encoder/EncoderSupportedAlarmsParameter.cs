using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;

/// <summary>
/// The alarms the encoder supports (object 6504h of CiA 406), one bit per alarm of
/// <see cref="EncoderAlarmsParameter"/>; the encoder alarms group shows the bits set here.
/// </summary>
public class EncoderSupportedAlarmsParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter)
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<EncoderSupportedAlarmsParameter>
        {
            Id = "6504_Supported alarms", Title = "Supported alarms"
        };
    }
}
