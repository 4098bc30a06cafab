/*
 * Declares the device's count of switch points as a plain long parameter with a variable ID and a
 * title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.CPX.Parameters;

/// <summary>
/// The number of switch points the device has (1 or 2).
/// </summary>
public class NumberOfSwitchesParameter : LongParameterDecoratorBase
{
	public NumberOfSwitchesParameter(LongParameter parameter)
		: base(parameter)
	{ }

	/// <summary>
	/// No unit, factor or limiter provider is attached, unlike the pressure parameters, so the
	/// count has no unit or decimal scaling.
	/// </summary>
	public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<NumberOfSwitchesParameter>()
		.WithVariableId("Number of switches")
		.WithTitle("Number of switches");
}
