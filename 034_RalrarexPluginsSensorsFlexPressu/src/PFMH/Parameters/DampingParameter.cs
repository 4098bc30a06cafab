/*
 * Declares the sensor damping as a long parameter that wraps a LongParameter, and describes it
 * through a static builder. The builder sets a factor of 0.001, fixed-decimal display and bounds
 * of 0 to 30.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using System;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters
{
    // -1791	0x22E1	1	SENSOR_DAMPING_ADJUST_WORD	Sensor damping (damping adjust word)	l	s	0.001	0.000	30.000

    public class DampingParameter : LongParameterDecoratorBase
    {
        public DampingParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// The limits are set as 0 and 30, while the current-limit parameters pass decimal limits
        /// such as 3.500 next to the same 0.001 factor. A maintainer should check which scale the
        /// builder applies its limits in before changing either value.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<DampingParameter>()
                .WithVariableId("Damping")
                .WithTitle("Damping")
                .WithNumberFormat(NumberFormat.FixedDecimal)
                .WithUnit(Unit.None)
                .WithFactor(0.001)
                .WithMinLimit(0)
                .WithMaxLimit(30);
        }
    }
}
