using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;

/// <summary>
/// The 16-bit lateral slope preset (object 6022h of CiA 410): writing it
/// sets the slope to this value.
/// </summary>
public class SlopeLateral16PresetParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISlopePresetParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<SlopeLateral16PresetParameter>
        {
            Id = "6022_Slope lateral16 preset value", Title = "Preset (16 bit)"
        };
    }
}
