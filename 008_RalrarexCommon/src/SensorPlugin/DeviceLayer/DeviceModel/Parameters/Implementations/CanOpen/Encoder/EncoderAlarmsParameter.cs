using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;

/// <summary>
/// The encoder's alarms (object 6503h of CiA 406), one bit per alarm; the encoder alarm groups
/// show one indicator per bit.
/// </summary>
public class EncoderAlarmsParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter)
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<EncoderAlarmsParameter>
        {
            Id = "6503_Alarms", Title = "Alarms"
        };
    }
}
