/*
 * Declares a float parameter for the start of a lifetime histogram range. It is mapped to
 * sub-index 3 of V_DeviceTemperatureLifetimeHistogram.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public interface IHistogramTemperatureLifeTimeRangeStartParameter : IFloatParameter
    {
    }

    public class HistogramTemperatureLifeTimeRangeStartParameter : FloatParameterDecoratorBase,
        IHistogramTemperatureLifeTimeRangeStartParameter
    {
        public HistogramTemperatureLifeTimeRangeStartParameter(FloatParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 3 is the range start, and HistogramTemperatureLifeTimeRangeEndParameter
            // reads sub-index 4 of the same variable. Only the id and sub-index are set.
            var builder = new FloatParameterBuilder<HistogramTemperatureLifeTimeRangeStartParameter>
            {
                Id = "V_DeviceTemperatureLifetimeHistogram",
                SubIndex = 3
            };
            return builder;
        }
    }
}
