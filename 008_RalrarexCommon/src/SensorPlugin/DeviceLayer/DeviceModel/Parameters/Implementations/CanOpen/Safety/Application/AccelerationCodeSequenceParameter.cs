using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Application;

/// <summary>
/// The safety acceleration parameter "code sequence": sub-index 1 of 3100h, in the order the safety
/// acceleration page lists the parameters of "Acceleration Parameter - 3100h".
/// </summary>
public class AccelerationCodeSequenceParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IAccelerationCodeSequenceParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<AccelerationCodeSequenceParameter>
        {
            Id = "3100_01_Code sequence", Title = "Code sequence"
        };
    }
}
