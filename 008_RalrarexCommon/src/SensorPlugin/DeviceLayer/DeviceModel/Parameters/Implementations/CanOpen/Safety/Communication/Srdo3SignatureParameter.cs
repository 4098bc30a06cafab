using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Communication;

/// <summary>
/// The signature (CRC) of the configuration of SRDO 3, as the safety CRC tool gives it; 0 while none
/// is entered.
/// </summary>
public class Srdo3SignatureParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISrdo3SignatureParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<Srdo3SignatureParameter>
        {
            Id = "13FF_03_SRDO 3 signature", Title = "SRDO 3 signature"
        };
    }
}
