using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters
{
    // -1660	0x262C	1	SENSOR_CURRENT_LOW_LIM_PAR	Sensor current low limit	l	mA	0.001	3.500	23.000
    // 
    // Refer to the Electrical Current Measurement section of the reference manual for a description of the current low limit.

    public class CurrentLowLimitParameter : LongParameterDecoratorBase
    {
        public CurrentLowLimitParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Builds the descriptor for the current low limit. The device stores a long, and the
            // 0.001 factor turns it into mA for display, so a raw 3500 shows as 3.500 mA.
            return new LongParameterBuilder<CurrentLowLimitParameter>()
                .WithVariableId("Current limit low")
                .WithTitle("Current limit low")
                .WithNumberFormat(NumberFormat.Integer)
                .WithFactor(0.001)
                .WithUnit(Unit.Milliampere)
                .WithMinLimit(3.500)
                .WithMaxLimit(23.000);
        }
    }
}
