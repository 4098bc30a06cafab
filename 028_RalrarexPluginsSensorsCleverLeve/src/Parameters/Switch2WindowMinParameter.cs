/*
 * Wraps the minimum of switch 2's window as a long parameter on the trigger base class. Its
 * builder, like the maximum's, gives only a variable id and a sub-index, leaving title and states
 * unset.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class Switch2WindowMinParameter : SwitchTriggerParameterBase, ISwitch2WindowMinParameter
{
    public Switch2WindowMinParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // This class uses the same variable id as the window maximum, so sub-index 1 alone picks
        // this entry. Swapping the two sub-indices would swap minimum and maximum.
        return new LongParameterBuilder<Switch2WindowMinParameter>().WithVariableId("V_Switch2_TrigFrq")
            .WithSubIndex(1);
    }
}
