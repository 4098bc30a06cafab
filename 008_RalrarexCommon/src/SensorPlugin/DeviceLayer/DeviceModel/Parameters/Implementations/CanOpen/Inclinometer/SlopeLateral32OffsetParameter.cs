using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;

/// <summary>
/// The 32-bit lateral slope offset (object 6123h of CiA 410), which the device
/// works out when the preset is written.
/// </summary>
public class SlopeLateral32OffsetParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISlopeOffsetParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<SlopeLateral32OffsetParameter>
        {
            Id = "6123_Slope lateral32 offset", Title = "Offset (32 bit)"
        };
    }
}
