/*
 * Exposes the moving-average filter length as a plain long parameter read from V_PV_MovAvgFilter
 * at sub-index 2. GetBuilder configures it, and the constructor wraps the built parameter in the
 * decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter.Length
{
    public class AverageFilterLengthParameter : LongParameterDecoratorBase, IAverageFilterLengthParameter
    {
        public AverageFilterLengthParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // No interval, unit or states are set, so the length is a bare number rather than the
            // enumerated choices of the filter-length mode.
            var builder = new LongParameterBuilder<AverageFilterLengthParameter>
                {
                    Id = "V_PV_MovAvgFilter",
                    SubIndex = 2,
                    Title = "Filter length",
                }
                ;
            return builder;
        }
    }
}
