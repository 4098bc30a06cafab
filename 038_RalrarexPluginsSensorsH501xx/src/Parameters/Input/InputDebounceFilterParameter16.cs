/*
 * Wraps the debounce-filter setting at sub-index 16 of "V_InputFilter" as a long parameter. Its
 * builder fixes the address, states and title that distinguish it from the other input filter
 * parameters.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input;

public class InputDebounceFilterParameter16 : InputDebounceFilterParameterBase, IInputDebounceFilterParameter16
{
    /// <summary>
    /// Passes the underlying LongParameter to the shared base unchanged; this class adds no fields
    /// or behaviour of its own.
    /// </summary>
    public InputDebounceFilterParameter16(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // The generic argument ties the builder to this class. Sub-index 16 is the only value that
        // differs from InputDebounceFilterParameter15's builder, apart from the title.
        return new LongParameterBuilder<InputDebounceFilterParameter16>()
            .WithVariableId("V_InputFilter")
            .WithSubIndex(16)
            .WithStates<States>()
            .WithTitle("Pin 2 (CH17)");
    }
}
