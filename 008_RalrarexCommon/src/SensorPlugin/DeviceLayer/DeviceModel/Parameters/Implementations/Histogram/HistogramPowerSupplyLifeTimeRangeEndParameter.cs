/*
 * Decorates a float device parameter as the range end of a histogram and builds it from sub-index
 * 4 of V_PowerSupplyVoltageLifetimeHistogram.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram
{
    /// <summary>
    /// Follows the same end-at-sub-index-4 pattern as the other range-end classes, but on its own
    /// variable id rather than a process-value histogram.
    /// </summary>
    public class HistogramPowerSupplyLifeTimeRangeEndParameter : FloatParameterDecoratorBase, IHistogramPowerSupplyLifeTimeRangeEndParameter
    {
        public HistogramPowerSupplyLifeTimeRangeEndParameter(FloatParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new FloatParameterBuilder<HistogramPowerSupplyLifeTimeRangeEndParameter>()
            {
                Id = "V_PowerSupplyVoltageLifetimeHistogram",
                SubIndex = 4
            };
        }
    }
}
