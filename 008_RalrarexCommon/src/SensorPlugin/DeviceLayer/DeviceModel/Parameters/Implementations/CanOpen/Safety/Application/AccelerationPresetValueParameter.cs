using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Application;

/// <summary>
/// The safety acceleration parameter "preset value": sub-index 2 of 3100h, in the order the safety
/// acceleration page lists the parameters of "Acceleration Parameter - 3100h".
/// </summary>
public class AccelerationPresetValueParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IAccelerationPresetValueParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<AccelerationPresetValueParameter>
        {
            Id = "3100_02_Preset value", Title = "Preset value"
        };
    }
}
