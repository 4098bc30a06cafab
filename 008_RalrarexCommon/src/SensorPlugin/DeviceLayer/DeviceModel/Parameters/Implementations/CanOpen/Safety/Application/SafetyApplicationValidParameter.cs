using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Application;

/// <summary>
/// Whether the device holds the safety application parameters as valid (0xA5 when they are); the
/// safety setup writes 0xA5 to validate them.
/// Its object is not in the code (the plugins name none); the index is this program's own choice.
/// </summary>
public class SafetyApplicationValidParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISafetyApplicationValidParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<SafetyApplicationValidParameter>
        {
            Id = "3FFE_Application valid", Title = "Application valid"
        };
    }
}
