/*
 * Defines the relay mode of switch point 1 as a long parameter whose value is restricted to the
 * States enum.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.CPX.Parameters;

public class SP1RelayParameter : LongParameterDecoratorBase
{
	public SP1RelayParameter(LongParameter parameter)
		: base(parameter)
	{ }

	public static IDeviceParameterBuilder GetBuilder()
	{
		return new LongParameterBuilder<SP1RelayParameter>()
		.WithVariableId("Open close contact 1")
		.WithTitle("Relay")
		.WithStates<States>();
	}

	/// <summary>
	/// Members take char values, so they hold 79 for 'O' and 70 for 'F'; the Description text is
	/// the label paired with each.
	/// </summary>
	public enum States
	{
		[Description("Normally Open")]
		NormallyOpen = 'O',

		[Description("Normally Closed")]
		NormallyClosed = 'F'
	}
}
