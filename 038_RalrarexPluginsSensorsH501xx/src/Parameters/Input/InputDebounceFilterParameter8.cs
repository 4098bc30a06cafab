/*
 * Decorates the long value at sub-index 8 of V_InputFilter, titled Pin 2 (CH13), as a debounce
 * filter setting created through the builder from GetBuilder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Exceptions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using static Ralrarex.Plugins.Sensors.H501xx.Parameters.Input.InputDebounceFilterParameterBase;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input;
	
public class InputDebounceFilterParameter8 : InputDebounceFilterParameterBase, IInputDebounceFilterParameter8
{
	/// <summary>
	/// Adds nothing beyond passing the wrapped LongParameter to the base class.
	/// </summary>
	public InputDebounceFilterParameter8(LongParameter parameter) : base(parameter)
	{
	}

	public static IDeviceParameterBuilder GetBuilder()
	{
		// Sub-index 8 picks this entry within V_InputFilter.
		return new LongParameterBuilder<InputDebounceFilterParameter8>()
			.WithVariableId("V_InputFilter")
			.WithSubIndex(8)
			.WithStates<States>()
			.WithTitle("Pin 2 (CH13)");
	}
}
