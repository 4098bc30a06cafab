/*
 * Defines the time delay of switch point 2 as a long parameter limited to the eight delay states
 * of its own enum.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.CPX.Parameters;

public class SP2TimeDelayParameter : LongParameterDecoratorBase
{
	public SP2TimeDelayParameter(LongParameter parameter)
		: base(parameter)
	{ }

	public static IDeviceParameterBuilder GetBuilder()
	{
		return new LongParameterBuilder<SP2TimeDelayParameter>()
		.WithVariableId("Time delay 2")
		.WithTitle("Time delay")
		.WithStates<States>();
	}

	/// <summary>
	/// Each member pairs an integer with a Description label running from 0 ms to 5 s; the
	/// SP1TimeDelayParameter builder also draws on this enum.
	/// </summary>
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
