/*
 * Wraps a FloatParameter as the temperature lifetime range start, reading sub-index 3 of
 * "V_DeviceTemperatureLifetimeHistogram". The matching end class reads sub-index 4.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;

public class HistogramTemperatureLifeTimeRangeStartParameter : FloatParameterDecoratorBase, IHistogramTemperatureLifeTimeRangeStartParameter
{
    /// <summary>
    /// Adds no state and only forwards the parameter to the base decorator.
    /// </summary>
    public HistogramTemperatureLifeTimeRangeStartParameter(FloatParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // The Id is identical to the one in HistogramTemperatureLifeTimeRangeEndParameter, so
        // changing it here without changing it there would separate the pair.
        return new FloatParameterBuilder<HistogramTemperatureLifeTimeRangeStartParameter>
        {
            Id = "V_DeviceTemperatureLifetimeHistogram",
            SubIndex = 3
        };
    }
}
