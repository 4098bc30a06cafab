/*
 * Gives the second adaptive set point of switch 2 as a long parameter on
 * SwitchPointAdaptiveParameter. Its builder sets only the shared variable id and this value's
 * sub-index.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class Switch2AdaptiveSetPoint2Parameter : SwitchPointAdaptiveParameter
{
    #region Constructors

    public Switch2AdaptiveSetPoint2Parameter(LongParameter parameter) : base(parameter)
    {

    }

    #endregion

    #region Methods

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Sub-index 12 sits between set point 1 at 11 and the trigger distance at 14. All three
        // read "V_Adaptive_trigger", so changing this index would make the class read a sibling's
        // value.
        return new LongParameterBuilder<Switch2AdaptiveSetPoint2Parameter>()
            .WithVariableId("V_Adaptive_trigger")
            .WithSubIndex(12);
    }

    #endregion
}
