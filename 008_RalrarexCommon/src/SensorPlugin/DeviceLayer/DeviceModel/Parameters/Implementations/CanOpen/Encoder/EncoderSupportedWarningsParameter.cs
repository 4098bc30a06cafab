using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;

/// <summary>
/// The warnings the encoder supports (object 6506h of CiA 406), one bit per warning of
/// <see cref="EncoderWarningsParameter"/>; the encoder warnings group shows the bits set here.
/// </summary>
public class EncoderSupportedWarningsParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter)
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<EncoderSupportedWarningsParameter>
        {
            Id = "6506_Supported warnings", Title = "Supported warnings"
        };
    }
}
