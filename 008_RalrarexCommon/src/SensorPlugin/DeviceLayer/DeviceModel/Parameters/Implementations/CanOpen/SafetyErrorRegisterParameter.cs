using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen;

/// <summary>
/// The error register (object 1001h) of a CANopen safety device, read as a whole; the safety error
/// register group shows its bits 0, 2, 4 and 7.
/// </summary>
public class SafetyErrorRegisterParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter)
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<SafetyErrorRegisterParameter>
        {
            Id = "1001_Error register", Title = "Error register"
        };
    }
}
