/*
 * Float histogram range-end wrapper whose builder addresses sub-index 4 of
 * V_ProcessValue1ResetableHistogram, the same id and sub-index that the long distance range-end
 * builder uses.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram
{
    public class HistogramLevelLifeTimeRangeEndParameter : FloatParameterDecoratorBase, IHistogramLevelLifeTimeRangeEndParameter
    {
        public HistogramLevelLifeTimeRangeEndParameter(FloatParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Changing Id or SubIndex changes which element this parameter is bound to; the paired
            // start class reads sub-index 3.
            return new FloatParameterBuilder<HistogramLevelLifeTimeRangeEndParameter>()
            {
                Id = "V_ProcessValue1ResetableHistogram",
                SubIndex = 4
            };
        }
    }
}
