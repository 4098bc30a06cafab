/*
 * Declares the sensor date year as a long parameter that wraps a LongParameter. Its builder sets
 * only a lower bound of 0 and no upper bound, so no largest year is set here.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters
{
    // -1784	0x22DA	1	SENSOR_DATE_YEAR_PAR	Sensor date - year	l		--	0.000	

    public class DateYearParameter : LongParameterDecoratorBase
    {
        public DateYearParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // This builder sets no factor, number format or unit, unlike the day and month
            // builders, which also set an upper limit.
            return new LongParameterBuilder<DateYearParameter>()
                .WithVariableId("Date Year")
                .WithTitle("Date - year")
                .WithMinLimit(0);
        }
    }
}
