using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Application;

/// <summary>
/// The safety acceleration parameter "speed divider value": sub-index 6 of 3100h, in the order the
/// safety acceleration page lists the parameters of "Acceleration Parameter - 3100h".
/// </summary>
public class AccelerationSpeedDividerValueParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IAccelerationSpeedDividerValueParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<AccelerationSpeedDividerValueParameter>
        {
            Id = "3100_06_Speed divider value", Title = "Speed divider value"
        };
    }
}
