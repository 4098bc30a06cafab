/*
 * Binds sub-index 11 of V_InputFilter to an input debounce-filter parameter, passing the
 * LongParameter to the shared base and implementing IInputDebounceFilterParameter11.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input;

public class InputDebounceFilterParameter11(LongParameter parameter)
    : InputDebounceFilterParameterBase(parameter), IInputDebounceFilterParameter11
{
    /// <summary>
    /// The builder sets sub-index 11 and the title "Pin 4 (CH05)". It reuses the base class's
    /// States, so a change to that set affects every filter class built this way.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<InputDebounceFilterParameter11>()
            .WithVariableId("V_InputFilter")
            .WithSubIndex(11)
            .WithStates<InputDebounceFilterParameterBase.States>()
            .WithTitle("Pin 4 (CH05)");
}
