using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;

/// <summary>
/// The 16-bit longitudinal differential slope offset (object 6014h of CiA 410), added to the slope.
/// </summary>
public class DifferentialSlopeLongitudinal16OffsetParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISlopeDiffOffsetParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<DifferentialSlopeLongitudinal16OffsetParameter>
        {
            Id = "6014_Differential slope long16 offset", Title = "Differential offset (16 bit)"
        };
    }
}
