using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;

/// <summary>
/// The signs of the inclinometer's axes, one bit per axis. The object's index is not in the code;
/// it is this program's own choice.
/// </summary>
public class AxisSignParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter)
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<AxisSignParameter>
        {
            Id = "2601_Axis sign", Title = "Axis sign"
        };
    }
}
