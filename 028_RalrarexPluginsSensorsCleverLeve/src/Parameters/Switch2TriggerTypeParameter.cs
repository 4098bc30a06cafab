/*
 * Binds switch 2's output-logic variable to the shared trigger-type base class. Its builder sets
 * the variable id and sub-index 2, and it takes its states from the base's CreateStates rather
 * than an inline list.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class Switch2TriggerTypeParameter : SwitchTriggerTypeParameterBase
{
    public Switch2TriggerTypeParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // No title is set here, unlike the overlay, remote-teach and stable-detection builders.
        return new LongParameterBuilder<Switch2TriggerTypeParameter>().WithVariableId("V_Switch2_Output_Logic")
            .WithSubIndex(2)
            .WithOverwritingStates(CreateStates());
    }
}
