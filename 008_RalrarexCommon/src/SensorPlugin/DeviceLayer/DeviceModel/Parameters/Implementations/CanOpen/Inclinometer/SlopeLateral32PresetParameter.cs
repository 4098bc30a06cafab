using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;

/// <summary>
/// The 32-bit lateral slope preset (object 6122h of CiA 410): writing it
/// sets the slope to this value.
/// </summary>
public class SlopeLateral32PresetParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISlopePresetParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<SlopeLateral32PresetParameter>
        {
            Id = "6122_Slope lateral32 preset value", Title = "Preset (32 bit)"
        };
    }
}
