using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;

/// <summary>
/// Which of the inclinometer's axes give its slopes, which tells how it is mounted (the GIMxxx
/// plugin reads 24 as vertical and 36 as horizontal). The object's index is not in the code; it is
/// this program's own choice.
/// </summary>
public class AxisMappingParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter)
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<AxisMappingParameter>
        {
            Id = "2600_Axis mapping", Title = "Axis mapping"
        };
    }
}
