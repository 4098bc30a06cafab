/*
 * Presents sub-index 12 of V_InputFilter as an input debounce-filter parameter by handing the
 * supplied LongParameter to InputDebounceFilterParameterBase and implementing
 * IInputDebounceFilterParameter12.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input;

public class InputDebounceFilterParameter12(LongParameter parameter)
    : InputDebounceFilterParameterBase(parameter), IInputDebounceFilterParameter12
{
    /// <summary>
    /// The builder is set for sub-index 12 with the base States values and the title "Pin 2
    /// (CH15)"; the variable id must stay V_InputFilter to address the same device variable.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<InputDebounceFilterParameter12>()
            .WithVariableId("V_InputFilter")
            .WithSubIndex(12)
            .WithStates<InputDebounceFilterParameterBase.States>()
            .WithTitle("Pin 2 (CH15)");
}
