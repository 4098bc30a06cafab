/*
 * Models the debounce-filter setting stored at sub-index 2 of "V_InputFilter" as a long-valued
 * parameter. A static builder supplies its address, allowed states and title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input;

public class InputDebounceFilterParameter2 : InputDebounceFilterParameterBase, IInputDebounceFilterParameter2
{
    public InputDebounceFilterParameter2(LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// The title is not derived from the sub-index: sub-index 2 is titled "Pin 2 (CH10)", while
    /// sub-index 16 is titled "Pin 2 (CH17)". Both must be kept in step by hand when either one
    /// changes.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<InputDebounceFilterParameter2>()
            .WithVariableId("V_InputFilter")
            .WithSubIndex(2)
            .WithStates<States>()
            .WithTitle("Pin 2 (CH10)");
    }
}
