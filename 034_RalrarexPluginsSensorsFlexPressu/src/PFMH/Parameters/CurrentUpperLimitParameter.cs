using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters
{
    // -1663	0x262F	1	SENSOR_CURRENT_UP_LIM_PAR	Sensor current upper limit	l	mA	0.001	3.500	23.000
    // 
    // Refer to the Electrical Current Measurement section of the reference manual for a description of the current upper limit.

    public class CurrentUpperLimitParameter : LongParameterDecoratorBase
    {
        public CurrentUpperLimitParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Builds the descriptor for the current upper limit. It uses the same 0.001 factor and
            // 3.500 to 23.000 mA range as the low limit, so a raw 20500 shows as 20.500 mA.
            return new LongParameterBuilder<CurrentUpperLimitParameter>()
                .WithVariableId("Current limit upper")
                .WithTitle("Current limit upper")
                .WithNumberFormat(NumberFormat.Integer)
                .WithFactor(0.001)
                .WithUnit(Unit.Milliampere)
                .WithMinLimit(3.500)
                .WithMaxLimit(23.000);
        }
    }
}
