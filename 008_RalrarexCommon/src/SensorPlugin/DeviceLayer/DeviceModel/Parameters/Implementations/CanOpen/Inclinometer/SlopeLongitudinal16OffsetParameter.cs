using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;

/// <summary>
/// The 16-bit longitudinal slope offset (object 6013h of CiA 410), which the device
/// works out when the preset is written.
/// </summary>
public class SlopeLongitudinal16OffsetParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISlopeOffsetParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<SlopeLongitudinal16OffsetParameter>
        {
            Id = "6013_Slope long16 offset", Title = "Offset (16 bit)"
        };
    }
}
