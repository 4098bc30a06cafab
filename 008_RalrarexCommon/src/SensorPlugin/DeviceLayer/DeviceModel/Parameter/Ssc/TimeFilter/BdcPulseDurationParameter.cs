/*
 * Wraps the minimum pulse duration as a LongParameter and supplies the builder that binds it to
 * device variable V_MinPulseDuration, titled "Min. pulse duration", in milliseconds.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter
{
    public class BdcPulseDurationParameter : LongParameterDecoratorBase, IBdcPulseDurationParameter
    {
        public BdcPulseDurationParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Sets no sub-index, unlike the two delay filters, which address parts of V_DelayFilters.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<BdcPulseDurationParameter>()
                .WithVariableId("V_MinPulseDuration")
                .WithTitle("Min. pulse duration")
                .WithUnit(Unit.Millisecond);
        }
    }
}
