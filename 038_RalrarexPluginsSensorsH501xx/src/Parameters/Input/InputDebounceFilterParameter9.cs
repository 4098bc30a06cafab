/*
 * Decorates the long value at sub-index 9 of V_InputFilter, titled Pin 4 (CH04), as a debounce
 * filter setting; GetBuilder configures how instances are made.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Exceptions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using static Ralrarex.Plugins.Sensors.H501xx.Parameters.Input.InputDebounceFilterParameterBase;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input;

public class InputDebounceFilterParameter9 : InputDebounceFilterParameterBase, IInputDebounceFilterParameter9
{
	public InputDebounceFilterParameter9(LongParameter parameter) : base(parameter)
	{
	}

	/// <summary>
	/// Static, so it can be called before any instance exists; the chained calls set the variable,
	/// sub-index 9, the States codes and the title.
	/// </summary>
	public static IDeviceParameterBuilder GetBuilder()
	{
		return new LongParameterBuilder<InputDebounceFilterParameter9>()
			.WithVariableId("V_InputFilter")
			.WithSubIndex(9)
			.WithStates<States>()
			.WithTitle("Pin 4 (CH04)");
	}
}
