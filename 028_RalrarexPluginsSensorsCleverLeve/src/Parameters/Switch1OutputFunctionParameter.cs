/*
 * Defines the first switch's output function as a two-choice setting over a LongParameter
 * decorator, with the builder taking its choices from the nested States enum rather than a
 * hand-written list.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class Switch1OutputFunctionParameter : Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long.LongParameterDecoratorBase,
	ISwitch1OutputFunctionParameter
{
	#region Nested Types

	/// <summary>
	/// Members take the implicit values 0 and 1 in declaration order, so inserting or reordering
	/// members shifts those values; the Description texts hold the readable labels.
	/// </summary>
	public enum States
	{
		[Description("SSC1 State")]
		Ssc1State,
		[Description("SSC1 PWM")]
		Ssc1Pwm
	}

	#endregion

	public Switch1OutputFunctionParameter(
		Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long.LongParameter parameter) : base(parameter)
	{ }

	/// <summary>
	/// Sets only a title, the variable id "Sw1OutputFunction" and the enum-based states; no
	/// sub-index is given.
	/// </summary>
	public static IDeviceParameterBuilder GetBuilder()
	{
		return new Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.LongParameterBuilder<Switch1OutputFunctionParameter>()
			.WithTitle("Output Function")
			.WithVariableId("Sw1OutputFunction")
			.WithStates<States>();
	}
}
