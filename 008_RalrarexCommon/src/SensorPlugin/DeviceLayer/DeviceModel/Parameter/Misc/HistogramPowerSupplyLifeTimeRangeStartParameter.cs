/*
 * Declares a float parameter for the start of a lifetime histogram range. It is mapped to
 * sub-index 3 of V_PowerSupplyVoltageLifetimeHistogram.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public interface IHistogramPowerSupplyLifeTimeRangeStartParameter : IFloatParameter
    {
    }

    public class HistogramPowerSupplyLifeTimeRangeStartParameter : FloatParameterDecoratorBase,
        IHistogramPowerSupplyLifeTimeRangeStartParameter
    {
        public HistogramPowerSupplyLifeTimeRangeStartParameter(FloatParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 3 is the range start, paired with the end at sub-index 4 of this variable.
            // No title, unit or update interval is set here.
            var builder = new FloatParameterBuilder<HistogramPowerSupplyLifeTimeRangeStartParameter>
            {
                Id = "V_PowerSupplyVoltageLifetimeHistogram",
                SubIndex = 3
            };
            return builder;
        }
    }
}
