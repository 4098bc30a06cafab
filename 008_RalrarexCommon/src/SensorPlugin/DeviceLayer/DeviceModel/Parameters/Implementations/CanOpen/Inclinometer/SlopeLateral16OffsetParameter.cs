using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;

/// <summary>
/// The 16-bit lateral slope offset (object 6023h of CiA 410), which the device
/// works out when the preset is written.
/// </summary>
public class SlopeLateral16OffsetParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISlopeOffsetParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<SlopeLateral16OffsetParameter>
        {
            Id = "6023_Slope lateral16 offset", Title = "Offset (16 bit)"
        };
    }
}
