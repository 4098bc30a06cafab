/*
 * Wraps a FloatParameter as the temperature lifetime range end, reading sub-index 4 of
 * "V_DeviceTemperatureLifetimeHistogram". Its start counterpart uses sub-index 3 of the same
 * variable.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;

public class HistogramTemperatureLifeTimeRangeEndParameter : FloatParameterDecoratorBase, IHistogramTemperatureLifeTimeRangeEndParameter
{
    /// <summary>
    /// Adds no state and only forwards the parameter to the base decorator.
    /// </summary>
    public HistogramTemperatureLifeTimeRangeEndParameter(FloatParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // This sets Id and SubIndex through an object initializer; sub-index 4 keeps this class
        // distinct from the start class, which shares the Id.
        return new FloatParameterBuilder<HistogramTemperatureLifeTimeRangeEndParameter>
        {
            Id = "V_DeviceTemperatureLifetimeHistogram",
            SubIndex = 4
        };
    }
}
