using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Application;

/// <summary>
/// The signature (CRC) of the position application parameters, as the safety CRC tool gives it; 0
/// while none is entered.
/// Its object is not in the code (the plugins name none); the index is this program's own choice.
/// </summary>
public class PositionConfigurationSignatureParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IPositionConfigurationSignatureParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<PositionConfigurationSignatureParameter>
        {
            Id = "3FFF_01_Position signature", Title = "Position signature"
        };
    }
}
