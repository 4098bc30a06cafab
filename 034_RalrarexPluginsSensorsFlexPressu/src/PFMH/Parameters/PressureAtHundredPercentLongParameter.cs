/*
 * Wraps the long device variable "Pressure at 100%" on the RawPScaleLongParameterDecoratorBase.
 * The builder titles it "Pressure at 100% (URV)", shows it with five-decimal formatting and bounds
 * it with numeric limits.
 */
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters.Base;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters
{
    public class PressureAtHundredPercentLongParameter : RawPScaleLongParameterDecoratorBase
    {
        public PressureAtHundredPercentLongParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static new IDeviceParameterBuilder GetBuilder()
        {
            // The limits are 0 and 50000. The max limit is set before the min, the reverse of the
            // order in the poll address builder.
            return new LongParameterBuilder<PressureAtHundredPercentLongParameter>()
                .WithVariableId("Pressure at 100%")
                .WithTitle("Pressure at 100% (URV)")
                .WithNumberFormat(NumberFormat.FiveDecimal)
                .WithMaxLimit(50000)
                .WithMinLimit(0);
        }
    }
}
