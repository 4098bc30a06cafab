/*
 * Float histogram range-start wrapper whose builder binds sub-index 3 of
 * V_ProcessValue1ResetableHistogram, as the distance range-start builders also do.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram
{
    public class HistogramLevelLifeTimeRangeStartParameter : FloatParameterDecoratorBase, IHistogramLevelLifeTimeRangeStartParameter
    {
        public HistogramLevelLifeTimeRangeStartParameter(FloatParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Each GetBuilder call creates a new builder instance, so a caller can adjust one
            // without affecting builders returned to other callers.
            return new FloatParameterBuilder<HistogramLevelLifeTimeRangeStartParameter>()
            {
                Id = "V_ProcessValue1ResetableHistogram",
                SubIndex = 3
            };
        }
    }
}
