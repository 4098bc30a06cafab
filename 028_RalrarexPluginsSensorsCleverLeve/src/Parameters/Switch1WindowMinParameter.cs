/*
 * Represents the lower bound of switch 1's window as a long parameter on the shared switch-trigger
 * base. It pairs with Switch1WindowMaxParameter, and both read the same device variable.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class Switch1WindowMinParameter : SwitchTriggerParameterBase, ISwitch1WindowMinParameter
{
    #region Constructors

    public Switch1WindowMinParameter(LongParameter parameter) : base(parameter)
    {

    }

    #endregion

    #region Methods

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Sub-index 1 of "V_Switch1_TrigFrq" is this bound, and sub-index 2 of the same variable
        // is the maximum. No title is set, so the builder gives only the address of the parameter.
        return new LongParameterBuilder<Switch1WindowMinParameter>()
            .WithVariableId("V_Switch1_TrigFrq")
            .WithSubIndex(1);
    }

    #endregion
}
