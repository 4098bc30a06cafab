using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Application;

/// <summary>
/// The safety position parameter "code sequence": sub-index 1 of 6100h, in the order the safety
/// position page lists the parameters of "Position Parameter - 6100h".
/// </summary>
public class PositionCodeSequenceParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IPositionCodeSequenceParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<PositionCodeSequenceParameter>
        {
            Id = "6100_01_Code sequence", Title = "Code sequence"
        };
    }
}
