/*
 * Declares a float parameter for the end of a lifetime histogram range. It is mapped to sub-index
 * 4 of V_DeviceTemperatureLifetimeHistogram.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public interface IHistogramTemperatureLifeTimeRangeEndParameter : IFloatParameter
    {
    }

    public class HistogramTemperatureLifeTimeRangeEndParameter : FloatParameterDecoratorBase,
        IHistogramTemperatureLifeTimeRangeEndParameter
    {
        public HistogramTemperatureLifeTimeRangeEndParameter(FloatParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 4 is the range end, paired with the start at sub-index 3 of the same
            // variable. No title, unit or update interval is configured.
            var builder = new FloatParameterBuilder<HistogramTemperatureLifeTimeRangeEndParameter>
            {
                Id = "V_DeviceTemperatureLifetimeHistogram",
                SubIndex = 4
            };
            return builder;
        }
    }
}
