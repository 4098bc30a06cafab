using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Application;

/// <summary>
/// The signature (CRC) of the acceleration application parameters, as the safety CRC tool gives it; 0
/// while none is entered.
/// Its object is not in the code (the plugins name none); the index is this program's own choice.
/// </summary>
public class AccelerationConfigurationSignatureParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IAccelerationConfigurationSignatureParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<AccelerationConfigurationSignatureParameter>
        {
            Id = "3FFF_03_Acceleration signature", Title = "Acceleration signature"
        };
    }
}
