using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters
{
    // -1783	0x22D9	1	SENSOR_DATE_MONTH_PAR	Sensor date - month	l		--	1.000	12.000
    // 
    // Refer to the Set Date Command section of the reference manual for a description of the sensor date - month parameter.

    public class DateMonthParameter : LongParameterDecoratorBase
    {
        public DateMonthParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The month is a plain count with no factor, kept between 1 and 12, as in the device
            // table row above.
            return new LongParameterBuilder<DateMonthParameter>()
                .WithVariableId("Month")
                .WithTitle("Date - month")
                .WithMinLimit(1)
                .WithMaxLimit(12);
        }
    }
}
