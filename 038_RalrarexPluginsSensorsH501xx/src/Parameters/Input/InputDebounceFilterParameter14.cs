/*
 * Exposes sub-index 14 of V_InputFilter as an input debounce-filter parameter; the LongParameter
 * goes to InputDebounceFilterParameterBase, and the class implements
 * IInputDebounceFilterParameter14.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input;

public class InputDebounceFilterParameter14(LongParameter parameter)
    : InputDebounceFilterParameterBase(parameter), IInputDebounceFilterParameter14
{
    /// <summary>
    /// The builder is configured with sub-index 14, the base States values and the title "Pin 2
    /// (CH16)", following the same builder call order as the other filter classes.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<InputDebounceFilterParameter14>()
            .WithVariableId("V_InputFilter")
            .WithSubIndex(14)
            .WithStates<InputDebounceFilterParameterBase.States>()
            .WithTitle("Pin 2 (CH16)");
}
