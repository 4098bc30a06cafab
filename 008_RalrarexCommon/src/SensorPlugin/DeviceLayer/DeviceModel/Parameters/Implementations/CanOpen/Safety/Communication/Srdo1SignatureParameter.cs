using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Communication;

/// <summary>
/// The signature (CRC) of the configuration of SRDO 1, as the safety CRC tool gives it; 0 while none
/// is entered.
/// </summary>
public class Srdo1SignatureParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISrdo1SignatureParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<Srdo1SignatureParameter>
        {
            Id = "13FF_01_SRDO 1 signature", Title = "SRDO 1 signature"
        };
    }
}
