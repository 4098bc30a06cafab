using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters
{
    // -1670	0x2636	1	SENSOR_LIN_POINT_NR_PAR	Sensor linearization table points	l	.	--	2.000	30.000
    // 
    // Refer to the Two-Point Linearized Sensor Trim or the Multi-Point Linearized Sensor Trim section of the reference manual for a description of the sensor linearization table points parameter.

    public class LinearisationTableLengthParameter : LongParameterDecoratorBase, ILinearisationTableLengthParameter
    {
        /// <summary>
        /// The table needs at least two points to form a line between them, and the device allows
        /// at most 30.
        /// </summary>
        public LinearisationTableLengthParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Plain count with no factor; limits are 2 to 30 points, taken from the device table
            // row above.
            return new LongParameterBuilder<LinearisationTableLengthParameter>()
                .WithVariableId("Linearisation table points")
                .WithTitle("Linearisation table points")
                .WithMinLimit(2)
                .WithMaxLimit(30);
        }
    }
}
