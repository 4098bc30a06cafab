/*
 * Wraps switch 1's trigger-type value in SwitchTriggerTypeParameterBase. Its builder reads
 * sub-index 2 of "V_Switch1_Output_Logic", and its state names come from a static CreateStates
 * helper in the base class, so every switch reuses one value mapping.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class Switch1TriggerTypeParameter : SwitchTriggerTypeParameterBase
{
    #region Constructors

    public Switch1TriggerTypeParameter(LongParameter parameter) : base(parameter)
    {

    }

    #endregion

    #region Methods

    public static IDeviceParameterBuilder GetBuilder()
    {
        // No title is set here, unlike the overlay and teach builders. CreateStates is called each
        // time GetBuilder runs, so each builder gets its own state list.
        return new LongParameterBuilder<Switch1TriggerTypeParameter>()
            .WithVariableId("V_Switch1_Output_Logic")
            .WithSubIndex(2)
            .WithOverwritingStates(CreateStates());
    }

    #endregion
}
