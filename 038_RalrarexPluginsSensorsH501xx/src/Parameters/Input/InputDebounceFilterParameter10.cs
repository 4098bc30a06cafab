/*
 * Exposes sub-index 10 of V_InputFilter as an input debounce-filter parameter, wrapping the given
 * LongParameter through InputDebounceFilterParameterBase and the matching numbered interface.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input;

public class InputDebounceFilterParameter10(LongParameter parameter)
    : InputDebounceFilterParameterBase(parameter), IInputDebounceFilterParameter10
{
    /// <summary>
    /// The builder sets the variable id, sub-index 10, the base States values and the title "Pin 2
    /// (CH14)"; only sub-index and title differ from the other filter classes here.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<InputDebounceFilterParameter10>()
            .WithVariableId("V_InputFilter")
            .WithSubIndex(10)
            .WithStates<InputDebounceFilterParameterBase.States>()
            .WithTitle("Pin 2 (CH14)");
}
