/*
 * Represents the upper bound of switch 1's window as a long parameter on the shared switch-trigger
 * base. It is the sibling of Switch1WindowMinParameter, and the two differ only in sub-index.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class Switch1WindowMaxParameter : SwitchTriggerParameterBase, ISwitch1WindowMaxParameter
{
    #region Constructors

    public Switch1WindowMaxParameter(LongParameter parameter) : base(parameter)
    {

    }

    #endregion

    #region Methods

    public static IDeviceParameterBuilder GetBuilder()
    {
        // "V_Switch1_TrigFrq" is shared with the window-minimum parameter. Here sub-index 2
        // selects this field, while the minimum reads sub-index 1, so swapping the indices would
        // swap the two bounds.
        return new LongParameterBuilder<Switch1WindowMaxParameter>()
            .WithVariableId("V_Switch1_TrigFrq")
            .WithSubIndex(2);
    }

    #endregion
}
