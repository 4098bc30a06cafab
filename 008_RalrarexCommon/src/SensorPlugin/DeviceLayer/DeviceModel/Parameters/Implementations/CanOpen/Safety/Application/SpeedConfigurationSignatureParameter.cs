using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Application;

/// <summary>
/// The signature (CRC) of the speed application parameters, as the safety CRC tool gives it; 0
/// while none is entered.
/// Its object is not in the code (the plugins name none); the index is this program's own choice.
/// </summary>
public class SpeedConfigurationSignatureParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISpeedConfigurationSignatureParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<SpeedConfigurationSignatureParameter>
        {
            Id = "3FFF_02_Speed signature", Title = "Speed signature"
        };
    }
}
