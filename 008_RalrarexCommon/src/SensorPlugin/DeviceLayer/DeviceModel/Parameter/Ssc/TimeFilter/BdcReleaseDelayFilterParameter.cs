/*
 * Wraps the release delay filter time, in milliseconds, and supplies the builder that locates it
 * on the device.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter
{
    public class BdcReleaseDelayFilterParameter : LongParameterDecoratorBase, IBdcReleaseDelayFilterParameter
    {
        public BdcReleaseDelayFilterParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Binds to sub-index 2 of V_DelayFilters. The response delay filter reads sub-index 1 of
        /// the same variable, so the two differ only by that index and must not be swapped.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<BdcReleaseDelayFilterParameter>()
                .WithVariableId("V_DelayFilters")
                .WithSubIndex(2)
                .WithUnit(Unit.Millisecond)
                .WithTitle("Release delay filter");
        }
    }
}
