using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;

/// <summary>
/// The cut-off frequency of the slope filter (the manufacturer object 2603h the plugins name), in
/// hertz; the filter groups show it in a text box.
/// </summary>
public class FilterCutoffFrequencyParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter)
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<FilterCutoffFrequencyParameter>()
            .WithVariableId("2603_Angle Filter cut-off frequency")
            .WithTitle("Cut-off frequency")
            .WithUnit(Unit.Hertz);
    }
}
