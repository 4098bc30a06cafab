using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;

/// <summary>
/// The order of the process data filter (manufacturer object 2109h sub-index 2, as the GIMxxx
/// plugin lays its filter objects out: type, order, upper and lower cut-off frequency).
/// </summary>
public class ProcessDataFilterOrderParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter)
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<ProcessDataFilterOrderParameter>()
            .WithVariableId("2109_02_Filter order")
            .WithTitle("Filter order");
    }
}
