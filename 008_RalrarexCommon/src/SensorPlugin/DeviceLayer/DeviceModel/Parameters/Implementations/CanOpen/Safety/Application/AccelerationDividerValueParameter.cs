using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Application;

/// <summary>
/// The safety acceleration parameter "divider value": sub-index 10 of 3100h, in the order the
/// safety acceleration page lists the parameters of "Acceleration Parameter - 3100h".
/// </summary>
public class AccelerationDividerValueParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IAccelerationDividerValueParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<AccelerationDividerValueParameter>
        {
            Id = "3100_0A_Divider value", Title = "Divider value"
        };
    }
}
