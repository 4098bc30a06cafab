/*
 * Defines the time delay of switch point 1 as a long parameter with a fixed set of delay states.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.CPX.Parameters;

public class SP1TimeDelayParameter : LongParameterDecoratorBase
{
	public SP1TimeDelayParameter(LongParameter parameter)
		: base(parameter)
	{ }

	/// <summary>
	/// WithStates uses SP2TimeDelayParameter.States, whose names, values and descriptions match the
	/// enum below, so both lists must change together to keep the two switch points alike.
	/// </summary>
	public static IDeviceParameterBuilder GetBuilder()
	{
		return new LongParameterBuilder<SP1TimeDelayParameter>()
		.WithVariableId("Time delay 1")
		.WithTitle("Time delay")
		.WithStates<SP2TimeDelayParameter.States>();
	}

	public enum States
	{
		[Description("0 ms")]
		Delay0Ms = 1,

		[Description("50 ms")]
		Delay50Ms = 3,

		[Description("100 ms")]
		Delay100Ms = 6,

		[Description("200 ms")]
		Delay200Ms = 13,

		[Description("500 ms")]
		Delay500Ms = 31,

		[Description("1 s")]
		Delay1S = 63,

		[Description("2 s")]
		Delay2S = 125,

		[Description("5 s")]
		Delay5S = 312
	}
}
