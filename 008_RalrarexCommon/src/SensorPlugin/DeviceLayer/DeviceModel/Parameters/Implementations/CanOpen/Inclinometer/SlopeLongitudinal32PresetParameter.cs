using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;

/// <summary>
/// The 32-bit longitudinal slope preset (object 6112h of CiA 410): writing it
/// sets the slope to this value.
/// </summary>
public class SlopeLongitudinal32PresetParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISlopePresetParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<SlopeLongitudinal32PresetParameter>
        {
            Id = "6112_Slope long32 preset value", Title = "Preset (32 bit)"
        };
    }
}
