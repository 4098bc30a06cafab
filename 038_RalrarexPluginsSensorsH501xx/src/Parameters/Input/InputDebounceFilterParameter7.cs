/*
 * Decorates the long value at sub-index 7 of V_InputFilter, titled Pin 4 (CH03), as a debounce
 * filter setting; GetBuilder returns the builder for it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using static Ralrarex.Plugins.Sensors.H501xx.Parameters.Input.InputDebounceFilterParameterBase;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input;
	
public class InputDebounceFilterParameter7 : InputDebounceFilterParameterBase, IInputDebounceFilterParameter7
{
	public InputDebounceFilterParameter7(LongParameter parameter) : base(parameter)
	{
	}

	public static IDeviceParameterBuilder GetBuilder()
	{
		// Only the sub-index and title set this apart from the sibling filter classes, and States
		// supplies the codes.
		return new LongParameterBuilder<InputDebounceFilterParameter7>()
			.WithVariableId("V_InputFilter")
			.WithSubIndex(7)
			.WithStates<States>()
			.WithTitle("Pin 4 (CH03)");
	}
}
