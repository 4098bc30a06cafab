/*
 * Defines the debounce-filter setting at sub-index 15 of the "V_InputFilter" variable as a
 * long-valued parameter. Its static builder sets how the setting is addressed, which states it
 * offers and what title it carries.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input;

public class InputDebounceFilterParameter15 : InputDebounceFilterParameterBase, IInputDebounceFilterParameter15
{
    public InputDebounceFilterParameter15(LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Every class here uses "V_InputFilter", so sub-index 15 alone sets this parameter apart from
    /// its siblings. Reusing another class's sub-index would make two builders name the same
    /// variable element.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<InputDebounceFilterParameter15>()
            .WithVariableId("V_InputFilter")
            .WithSubIndex(15)
            .WithStates<States>()
            .WithTitle("Pin 4 (CH07)");
    }
}
