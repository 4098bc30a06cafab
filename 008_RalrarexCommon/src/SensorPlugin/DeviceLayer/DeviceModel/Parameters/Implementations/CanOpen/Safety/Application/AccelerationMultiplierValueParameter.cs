using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Application;

/// <summary>
/// The safety acceleration parameter "multiplier value": sub-index 9 of 3100h, in the order the
/// safety acceleration page lists the parameters of "Acceleration Parameter - 3100h".
/// </summary>
public class AccelerationMultiplierValueParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IAccelerationMultiplierValueParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<AccelerationMultiplierValueParameter>
        {
            Id = "3100_09_Multiplier value", Title = "Multiplier value"
        };
    }
}
