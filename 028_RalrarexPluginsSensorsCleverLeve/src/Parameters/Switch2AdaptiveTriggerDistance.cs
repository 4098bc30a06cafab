/*
 * Gives switch 2's adaptive trigger distance as a long parameter on the same
 * SwitchPointAdaptiveParameter base that the two set points use. Its builder sets no title or
 * states, only where the value is stored.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class Switch2AdaptiveTriggerDistance : SwitchPointAdaptiveParameter
{
    #region Constructors

    public Switch2AdaptiveTriggerDistance(LongParameter parameter) : base(parameter)
    {

    }

    #endregion

    #region Methods

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Sub-index 14 of "V_Adaptive_trigger" holds this value. The set points use sub-indices 11
        // and 12 of the same variable.
        return new LongParameterBuilder<Switch2AdaptiveTriggerDistance>()
            .WithVariableId("V_Adaptive_trigger")
            .WithSubIndex(14);
    }

    #endregion
}
