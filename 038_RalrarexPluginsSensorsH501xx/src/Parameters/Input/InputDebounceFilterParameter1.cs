/*
 * Wraps a LongParameter as the input debounce-filter entry at sub-index 1 of V_InputFilter,
 * handing it to the shared base class and exposing it as IInputDebounceFilterParameter1.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input;

public class InputDebounceFilterParameter1(LongParameter parameter)
    : InputDebounceFilterParameterBase(parameter), IInputDebounceFilterParameter1
{
    /// <summary>
    /// The static builder labels this entry "Pin 4 (CH00)" and takes its selectable values from the
    /// base class's States; sub-index 1 sets it apart from sibling classes sharing V_InputFilter.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<InputDebounceFilterParameter1>()
            .WithVariableId("V_InputFilter")
            .WithSubIndex(1)
            .WithStates<InputDebounceFilterParameterBase.States>()
            .WithTitle("Pin 4 (CH00)");
}
