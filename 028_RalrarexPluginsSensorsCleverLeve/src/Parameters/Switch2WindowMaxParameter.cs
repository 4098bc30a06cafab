/*
 * Wraps the maximum of switch 2's window as a long parameter on the trigger base class. Its
 * builder names only the variable id and sub-index, with no title or states.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class Switch2WindowMaxParameter : SwitchTriggerParameterBase, ISwitch2WindowMaxParameter
{
    public Switch2WindowMaxParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // This class shares V_Switch2_TrigFrq with Switch2WindowMinParameter. Sub-index 2 here
        // versus 1 there is the only thing that separates the maximum entry from the minimum.
        return new LongParameterBuilder<Switch2WindowMaxParameter>().WithVariableId("V_Switch2_TrigFrq")
            .WithSubIndex(2);
    }
}
