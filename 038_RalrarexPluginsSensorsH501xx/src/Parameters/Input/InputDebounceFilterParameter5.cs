/*
 * Wraps the debounce-filter setting at sub-index 5 of "V_InputFilter" as a long parameter. A
 * static builder states its address, selectable states and title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input;

public class InputDebounceFilterParameter5 : InputDebounceFilterParameterBase, IInputDebounceFilterParameter5
{
    public InputDebounceFilterParameter5(LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// The chain reads the same as its siblings' chains except for sub-index 5 and the title "Pin 4
    /// (CH02)". Copying this class for a new input means changing both values together.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<InputDebounceFilterParameter5>()
            .WithVariableId("V_InputFilter")
            .WithSubIndex(5)
            .WithStates<States>()
            .WithTitle("Pin 4 (CH02)");
    }
}
