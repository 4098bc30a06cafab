/*
 * Decorates the long value at sub-index 6 of V_InputFilter, shown as Pin 2 (CH12), as a debounce
 * filter setting that is created through the builder returned by GetBuilder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Exceptions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using static Ralrarex.Plugins.Sensors.H501xx.Parameters.Input.InputDebounceFilterParameterBase;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input;
	
public class InputDebounceFilterParameter6 : InputDebounceFilterParameterBase, IInputDebounceFilterParameter6
{
	public InputDebounceFilterParameter6(LongParameter parameter) : base(parameter)
	{
	}

	public static IDeviceParameterBuilder GetBuilder()
	{
		// The builder attaches the base class's States enum, so the stored value is a state code
		// such as 8 for 10 ms.
		return new LongParameterBuilder<InputDebounceFilterParameter6>()
			.WithVariableId("V_InputFilter")
			.WithSubIndex(6)
			.WithStates<States>()
			.WithTitle("Pin 2 (CH12)");
	}
}
