/*
 * Decorates a LongParameter as a histogram range start, the long counterpart of the float
 * range-start wrapper, and builds against sub-index 3 of V_ProcessValue1ResetableHistogram.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram
{
    public class HistogramDistanceRangeStartLongParameter : LongParameterDecoratorBase, IHistogramDistanceRangeStartLongParameter
    {
        public HistogramDistanceRangeStartLongParameter(LongParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The builder's type argument is this class, which ties the id and sub-index set here
            // to this decorator; sub-index 4 of the same variable is the range end.
            return new LongParameterBuilder<HistogramDistanceRangeStartLongParameter>().WithVariableId("V_ProcessValue1ResetableHistogram").WithSubIndex(3);
        }
    }
}
