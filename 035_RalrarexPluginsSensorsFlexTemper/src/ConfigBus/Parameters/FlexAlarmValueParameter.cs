/*
 * Wraps a device integer parameter as the alarm output value. The builder gives it a milliampere
 * unit, a scaling factor, three-decimal formatting and two separate limit ranges instead of a
 * single minimum and maximum. The constructor only forwards the wrapped LongParameter to the
 * decorator base.
 */
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Interfaces;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters;

public class FlexAlarmValueParameter : LongParameterDecoratorBase, IFlexAlarmValueParameter
{
	public FlexAlarmValueParameter(LongParameter parameter) : base(parameter)
	{
	}

	public static IDeviceParameterBuilder GetBuilder()
	{
		return new LongParameterBuilder<FlexAlarmValueParameter>()
			.WithVariableId("OutputAlarmSensorBreak")
			.WithTitle("Alarm value")
			.WithUnit(Unit.Milliampere)
			.WithFactor(0.001f)
			.WithNumberFormat(NumberFormat.ThreeDecimal)
			.WithMultipleLimits(new List<NumericLimiter>
			{
				new (3.5, 4),
				new (20, 23)
			});
	}
}
