using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Application;

/// <summary>
/// The safety acceleration parameter "speed multiplier value": sub-index 5 of 3100h, in the order
/// the safety acceleration page lists the parameters of "Acceleration Parameter - 3100h".
/// </summary>
public class AccelerationSpeedMultiplierValueParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IAccelerationSpeedMultiplierValueParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<AccelerationSpeedMultiplierValueParameter>
        {
            Id = "3100_05_Speed multiplier value", Title = "Speed multiplier value"
        };
    }
}
