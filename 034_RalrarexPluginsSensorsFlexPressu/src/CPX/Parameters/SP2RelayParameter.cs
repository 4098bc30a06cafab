/*
 * Defines the relay mode of switch point 2; it matches the switch point 1 relay except for its
 * variable id.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.CPX.Parameters;

public class SP2RelayParameter : LongParameterDecoratorBase
{
	public SP2RelayParameter(LongParameter parameter)
		: base(parameter)
	{ }

	public static IDeviceParameterBuilder GetBuilder()
	{
		return new LongParameterBuilder<SP2RelayParameter>()
		.WithVariableId("Open close contact 2")
		.WithTitle("Relay")
		.WithStates<States>();
	}

	/// <summary>
	/// Kept separate from SP1RelayParameter.States, though it uses the same char codes 'O' and 'F',
	/// stored as 79 and 70.
	/// </summary>
	public enum States
	{
		[Description("Normally Open")]
		NormallyOpen = 'O',

		[Description("Normally Closed")]
		NormallyClosed = 'F'
	}
}
