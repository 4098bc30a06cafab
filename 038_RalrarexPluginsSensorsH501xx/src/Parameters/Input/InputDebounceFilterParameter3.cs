/*
 * Represents the debounce-filter setting at sub-index 3 of "V_InputFilter". The class carries no
 * logic beyond the base; its builder gives the address, states and title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input;

public class InputDebounceFilterParameter3 : InputDebounceFilterParameterBase, IInputDebounceFilterParameter3
{
    public InputDebounceFilterParameter3(LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Builds the description using the same variable id as its siblings. Sub-index 3 selects this
    /// element, and the States type passed to WithStates limits which values are offered.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<InputDebounceFilterParameter3>()
            .WithVariableId("V_InputFilter")
            .WithSubIndex(3)
            .WithStates<States>()
            .WithTitle("Pin 4 (CH01)");
    }
}
