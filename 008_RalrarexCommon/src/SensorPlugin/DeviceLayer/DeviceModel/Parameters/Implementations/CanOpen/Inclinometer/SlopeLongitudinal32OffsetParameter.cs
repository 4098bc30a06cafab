using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;

/// <summary>
/// The 32-bit longitudinal slope offset (object 6113h of CiA 410), which the device
/// works out when the preset is written.
/// </summary>
public class SlopeLongitudinal32OffsetParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISlopeOffsetParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<SlopeLongitudinal32OffsetParameter>
        {
            Id = "6113_Slope long32 offset", Title = "Offset (32 bit)"
        };
    }
}
