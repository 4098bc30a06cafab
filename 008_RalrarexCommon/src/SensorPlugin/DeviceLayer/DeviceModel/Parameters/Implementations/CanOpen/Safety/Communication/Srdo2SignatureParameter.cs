using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Communication;

/// <summary>
/// The signature (CRC) of the configuration of SRDO 2, as the safety CRC tool gives it; 0 while none
/// is entered.
/// </summary>
public class Srdo2SignatureParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISrdo2SignatureParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<Srdo2SignatureParameter>
        {
            Id = "13FF_02_SRDO 2 signature", Title = "SRDO 2 signature"
        };
    }
}
