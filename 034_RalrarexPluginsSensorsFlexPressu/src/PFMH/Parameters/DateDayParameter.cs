using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters
{
    // -1785	0x22DB	1	SENSOR_DATE_DAY_PAR	Sensor date - day	l		--	1.000	31.000
    // 
    // Refer to the Set Date Command section of the reference manual for a description of the sensor date - day parameter.

    public class DateDayParameter : LongParameterDecoratorBase
    {
        public DateDayParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The day is a plain count with no factor, kept between 1 and 31.
            return new LongParameterBuilder<DateDayParameter>()
                .WithVariableId("Day")
                .WithTitle("Date - day")
                .WithMinLimit(1)
                .WithMaxLimit(31);
        }
    }
}
