using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Application;

/// <summary>
/// The safety acceleration parameter "source selector": sub-index 7 of 3100h, in the order the
/// safety acceleration page lists the parameters of "Acceleration Parameter - 3100h".
/// </summary>
public class AccelerationSourceSelectorParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IAccelerationSourceSelectorParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<AccelerationSourceSelectorParameter>
        {
            Id = "3100_07_Source selector", Title = "Source selector"
        };
    }
}
