using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;

/// <summary>
/// The encoder's warnings (object 6505h of CiA 406), one bit per warning; the encoder warning
/// groups show one indicator per bit.
/// </summary>
public class EncoderWarningsParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter)
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<EncoderWarningsParameter>
        {
            Id = "6505_Warnings", Title = "Warnings"
        };
    }
}
