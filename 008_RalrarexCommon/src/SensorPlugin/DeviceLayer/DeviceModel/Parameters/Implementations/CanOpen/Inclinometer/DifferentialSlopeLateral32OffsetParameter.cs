using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;

/// <summary>
/// The 32-bit lateral differential slope offset (object 6124h of CiA 410), added to the slope.
/// </summary>
public class DifferentialSlopeLateral32OffsetParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISlopeDiffOffsetParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<DifferentialSlopeLateral32OffsetParameter>
        {
            Id = "6124_Differential slope lateral32 offset", Title = "Differential offset (32 bit)"
        };
    }
}
