/*
 * Declares a float parameter for the end of a lifetime histogram range. It is mapped fluently to
 * sub-index 4 of V_PowerSupplyVoltageLifetimeHistogram.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public interface IHistogramVoltageLifeTimeRangeEndParameter : IFloatParameter
    {
    }

    public class HistogramVoltageLifeTimeRangeEndParameter : FloatParameterDecoratorBase, IHistogramVoltageLifeTimeRangeEndParameter
    {
        public HistogramVoltageLifeTimeRangeEndParameter(FloatParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Targets the same variable and sub-index as
            // HistogramPowerSupplyLifeTimeRangeEndParameter. It is built with fluent calls and
            // exposed through its own interface.
            return new FloatParameterBuilder<HistogramVoltageLifeTimeRangeEndParameter>()
                .WithVariableId("V_PowerSupplyVoltageLifetimeHistogram")
                .WithSubIndex(4);
        }
    }
}
