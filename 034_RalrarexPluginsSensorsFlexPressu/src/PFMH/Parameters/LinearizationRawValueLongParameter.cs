/*
 * Declares the raw value of a linearization table element as a long parameter that wraps a
 * LongParameter. All of its behaviour comes from RawPScaleLongParameterDecoratorBase, and it has
 * no builder of its own in this file.
 */
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters.Base;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters
{
    // -1664	0x2630	1	SENSOR_LIN_PNT_1_RAW_PAR	Sensor linearization table element 1 raw		--		--	--	

    public class LinearizationRawValueLongParameter : RawPScaleLongParameterDecoratorBase
    {
        public LinearizationRawValueLongParameter(LongParameter parameter) : base(parameter) { }
    }
}
