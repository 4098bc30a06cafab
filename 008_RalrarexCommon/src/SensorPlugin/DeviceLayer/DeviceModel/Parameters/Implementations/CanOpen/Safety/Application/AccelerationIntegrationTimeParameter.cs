using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Application;

/// <summary>
/// The safety acceleration parameter "integration time": sub-index 8 of 3100h, in the order the
/// safety acceleration page lists the parameters of "Acceleration Parameter - 3100h".
/// </summary>
public class AccelerationIntegrationTimeParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IAccelerationIntegrationTimeParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<AccelerationIntegrationTimeParameter>
        {
            Id = "3100_08_Integration time", Title = "Integration time"
        };
    }
}
