using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;

/// <summary>
/// The 16-bit lateral differential slope offset (object 6024h of CiA 410), added to the slope.
/// </summary>
public class DifferentialSlopeLateral16OffsetParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISlopeDiffOffsetParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<DifferentialSlopeLateral16OffsetParameter>
        {
            Id = "6024_Differential slope lateral16 offset", Title = "Differential offset (16 bit)"
        };
    }
}
