using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Application;

/// <summary>
/// The safety acceleration parameter "speed integration time": sub-index 4 of 3100h, in the order
/// the safety acceleration page lists the parameters of "Acceleration Parameter - 3100h".
/// </summary>
public class AccelerationSpeedIntegrationTimeParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IAccelerationSpeedIntegrationTimeParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<AccelerationSpeedIntegrationTimeParameter>
        {
            Id = "3100_04_Speed integration time", Title = "Speed integration time"
        };
    }
}
