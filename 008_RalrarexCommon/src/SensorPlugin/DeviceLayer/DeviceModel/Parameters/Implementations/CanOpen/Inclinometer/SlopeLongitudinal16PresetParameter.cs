using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;

/// <summary>
/// The 16-bit longitudinal slope preset (object 6012h of CiA 410): writing it
/// sets the slope to this value.
/// </summary>
public class SlopeLongitudinal16PresetParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISlopePresetParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<SlopeLongitudinal16PresetParameter>
        {
            Id = "6012_Slope long16 preset value", Title = "Preset (16 bit)"
        };
    }
}
