/*
 * Makes sub-index 13 of V_InputFilter available as an input debounce-filter parameter, wrapping
 * the LongParameter through the shared base class and IInputDebounceFilterParameter13.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input;

public class InputDebounceFilterParameter13(LongParameter parameter)
    : InputDebounceFilterParameterBase(parameter), IInputDebounceFilterParameter13
{
    /// <summary>
    /// The builder fixes sub-index 13 and the title "Pin 4 (CH06)". The title is the only pin label
    /// given, and the States set is shared with the sibling classes.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<InputDebounceFilterParameter13>()
            .WithVariableId("V_InputFilter")
            .WithSubIndex(13)
            .WithStates<InputDebounceFilterParameterBase.States>()
            .WithTitle("Pin 4 (CH06)");
}
