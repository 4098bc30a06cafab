/*
 * Decorates a long parameter as the flex alarm value. GetBuilder sets its unit, a factor of 0.001,
 * scientific number format and its allowed ranges; no behaviour is added beyond the wrapped
 * parameter.
 */
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.PTxx.Parameters;

public class FlexAlarmValueParameter : LongParameterDecoratorBase, IFlexAlarmValueParameter
{
	public FlexAlarmValueParameter(LongParameter parameter) : base(parameter) { }

	public static IDeviceParameterBuilder GetBuilder()
	{
		return new LongParameterBuilder<FlexAlarmValueParameter>()
			.WithVariableId("Alarm Value")
			.WithTitle("Alarm value")
			.WithUnit(Unit.Milliampere)
			.WithFactor(0.001f)
			.WithNumberFormat(NumberFormat.Scientific)
			.WithMultipleLimits(new List<NumericLimiter>
			{
				new NumericLimiter(3.5, 4),
				new NumericLimiter(20, 23)
			});
	}
}
