/*
 * Declares a float parameter for the end of a lifetime histogram range. It is mapped to sub-index
 * 4 of V_PowerSupplyVoltageLifetimeHistogram.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public interface IHistogramPowerSupplyLifeTimeRangeEndParameter : IFloatParameter
    {
    }

    public class HistogramPowerSupplyLifeTimeRangeEndParameter : FloatParameterDecoratorBase,
        IHistogramPowerSupplyLifeTimeRangeEndParameter
    {
        public HistogramPowerSupplyLifeTimeRangeEndParameter(FloatParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 4 is the range end, and the start parameter uses sub-index 3 of the same
            // variable. Only the id and sub-index are configured.
            var builder = new FloatParameterBuilder<HistogramPowerSupplyLifeTimeRangeEndParameter>
            {
                Id = "V_PowerSupplyVoltageLifetimeHistogram",
                SubIndex = 4
            };
            return builder;
        }
    }
}
