using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;

/// <summary>
/// The lower cut-off frequency of the rotation filter, in hertz (manufacturer object 2108h sub-
/// index 4, as the GIMxxx plugin lays its filter objects out: type, order, upper and lower cut-off
/// frequency).
/// </summary>
public class RotationFilterLowerCutOffFrequencyParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter)
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<RotationFilterLowerCutOffFrequencyParameter>()
            .WithVariableId("2108_04_Filter cutoff low")
            .WithTitle("Lower cut-off frequency")
            .WithUnit(Unit.Hertz);
    }
}
