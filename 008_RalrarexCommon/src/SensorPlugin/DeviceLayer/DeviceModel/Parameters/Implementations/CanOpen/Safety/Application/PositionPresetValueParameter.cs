using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Application;

/// <summary>
/// The safety position parameter "preset value": sub-index 2 of 6100h, in the order the safety
/// position page lists the parameters of "Position Parameter - 6100h".
/// </summary>
public class PositionPresetValueParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IPositionPresetValueParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<PositionPresetValueParameter>
        {
            Id = "6100_02_Preset value", Title = "Preset value"
        };
    }
}
