/*
 * Exposes the moving-median filter length as a long parameter. GetBuilder configures the builder
 * for V_PV_MovMedianFilter at sub-index 2, and the constructor wraps the built long parameter in
 * the decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter.Median
{
    public class FilterMedianLengthParameter : LongParameterDecoratorBase, IFilterMedianLengthParameter
    {
        public FilterMedianLengthParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // This has the same layout as the average filter length: sub-index 2 of its own
            // variable, with no unit, interval or states.
            var builder = new LongParameterBuilder<FilterMedianLengthParameter>
                {
                    Id = "V_PV_MovMedianFilter",
                    SubIndex = 2,
                    Title = "Median length",
                }
                ;
            return builder;
        }
    }
}
