using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;

/// <summary>
/// The type of the rotation filter; the values the filter types take are not in the code, so it
/// offers no states (manufacturer object 2108h sub-index 1, as the GIMxxx plugin lays its filter
/// objects out: type, order, upper and lower cut-off frequency).
/// </summary>
public class RotationFilterTypeParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter)
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<RotationFilterTypeParameter>()
            .WithVariableId("2108_01_Filter type")
            .WithTitle("Filter type");
    }
}
