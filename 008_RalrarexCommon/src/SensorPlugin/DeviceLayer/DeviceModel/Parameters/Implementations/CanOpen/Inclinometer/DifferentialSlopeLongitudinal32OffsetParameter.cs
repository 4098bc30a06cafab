using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;

/// <summary>
/// The 32-bit longitudinal differential slope offset (object 6114h of CiA 410), added to the slope.
/// </summary>
public class DifferentialSlopeLongitudinal32OffsetParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISlopeDiffOffsetParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<DifferentialSlopeLongitudinal32OffsetParameter>
        {
            Id = "6114_Differential slope long32 offset", Title = "Differential offset (32 bit)"
        };
    }
}
