/*
 * Wraps a long device parameter in a histogram range-end type and supplies a builder that binds
 * this type to sub-index 4 of the V_ProcessValue1ResetableHistogram variable.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram
{
    public class HistogramDistanceRangeEndLongParameter : LongParameterDecoratorBase, IHistogramDistanceRangeEndLongParameter
    {
        public HistogramDistanceRangeEndLongParameter(LongParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The chained extension calls set the variable id and sub-index; the long range-start
            // class uses sub-index 3 of the same variable.
            return new LongParameterBuilder<HistogramDistanceRangeEndLongParameter>().WithVariableId("V_ProcessValue1ResetableHistogram").WithSubIndex(4);
        }
    }
}
