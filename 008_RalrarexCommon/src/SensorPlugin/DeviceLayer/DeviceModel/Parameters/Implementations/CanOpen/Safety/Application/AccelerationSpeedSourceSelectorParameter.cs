using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Application;

/// <summary>
/// The safety acceleration parameter "speed source selector": sub-index 3 of 3100h, in the order
/// the safety acceleration page lists the parameters of "Acceleration Parameter - 3100h".
/// </summary>
public class AccelerationSpeedSourceSelectorParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IAccelerationSpeedSourceSelectorParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<AccelerationSpeedSourceSelectorParameter>
        {
            Id = "3100_03_Speed source selector", Title = "Speed source selector"
        };
    }
}
