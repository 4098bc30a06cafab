/*
 * Wraps a FloatParameter as the speed lifetime range end, using sub-index 4 of "V_PV2_Hist". The
 * start class uses sub-index 3 of the same variable, so the two classes differ only in sub-index.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;

public class HistogramSpeedLifeTimeRangeEndParameter : FloatParameterDecoratorBase, IHistogramSpeedLifeTimeRangeEndParameter
{
    /// <summary>
    /// Only hands the wrapped parameter to FloatParameterDecoratorBase, so all value handling comes
    /// from that base.
    /// </summary>
    public HistogramSpeedLifeTimeRangeEndParameter(FloatParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // This uses the fluent extension methods from Builders.Extensions instead of setting
        // properties in an object initializer.
        return new FloatParameterBuilder<HistogramSpeedLifeTimeRangeEndParameter>()
                   .WithVariableId("V_PV2_Hist")
                   .WithSubIndex(4);
    }
}
