using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;

/// <summary>
/// The type of the process data filter; the values the filter types take are not in the code, so it
/// offers no states (manufacturer object 2109h sub-index 1, as the GIMxxx plugin lays its filter
/// objects out: type, order, upper and lower cut-off frequency).
/// </summary>
public class ProcessDataFilterTypeParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter)
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<ProcessDataFilterTypeParameter>()
            .WithVariableId("2109_01_Filter type")
            .WithTitle("Filter type");
    }
}
