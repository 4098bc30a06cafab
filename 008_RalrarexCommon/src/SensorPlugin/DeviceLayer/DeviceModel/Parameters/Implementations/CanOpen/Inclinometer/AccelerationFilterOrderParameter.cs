using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;

/// <summary>
/// The order of the acceleration filter (manufacturer object 2107h sub-index 2, as the GIMxxx
/// plugin lays its filter objects out: type, order, upper and lower cut-off frequency).
/// </summary>
public class AccelerationFilterOrderParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter)
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<AccelerationFilterOrderParameter>()
            .WithVariableId("2107_02_Filter order")
            .WithTitle("Filter order");
    }
}
