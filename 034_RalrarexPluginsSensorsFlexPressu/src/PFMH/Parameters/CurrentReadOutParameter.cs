/*
 * Declares the sensor's current read-out as a float parameter that wraps a FloatParameter, and
 * describes it through a static builder for the device model to use.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters
{
    // -1902	0x226A	1	SENSOR_CURRENT_RO_PAR	Sensor current read-out	f	mA	--			

    public class CurrentReadOutParameter : FloatParameterDecoratorBase
    {
        public CurrentReadOutParameter(FloatParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// The builder keeps a factor of 1, so the value is described with no scaling, and it is
        /// labelled in milliamperes and shown in integer format.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new FloatParameterBuilder<CurrentReadOutParameter>()
                .WithVariableId("Current_ReadOut")
                .WithUnit(Unit.Milliampere)
                .WithTitle("Current")
                .WithFactor(1)
                .WithNumberFormat(NumberFormat.Integer);
        }
    }
}
