/*
 * Wraps the response delay filter time, in milliseconds, and supplies the builder that locates it
 * on the device.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter
{
    public class BdcResponseDelayFilterParameter : LongParameterDecoratorBase, IBdcResponseDelayFilterParameter
    {
        public BdcResponseDelayFilterParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Binds to sub-index 1 of V_DelayFilters. The release delay filter reads sub-index 2 of
        /// the same variable, so the two differ only by that index and must not be swapped.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<BdcResponseDelayFilterParameter>()
                .WithVariableId("V_DelayFilters")
                .WithSubIndex(1)
                .WithTitle("Response delay filter")
                .WithUnit(Unit.Millisecond);
        }
    }
}
