/*
 * Gives the first adaptive set point of switch 2 as a long parameter on
 * SwitchPointAdaptiveParameter. Its builder points at one sub-index of the shared
 * "V_Adaptive_trigger" variable and sets nothing else.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class Switch2AdaptiveSetPoint1Parameter : SwitchPointAdaptiveParameter
{
    #region Constructors

    public Switch2AdaptiveSetPoint1Parameter(LongParameter parameter) : base(parameter)
    {

    }

    #endregion

    #region Methods

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Sub-index 11 selects this set point. Set point 2 and the trigger distance read
        // sub-indices 12 and 14 of the same variable, so each class depends on its own index.
        return new LongParameterBuilder<Switch2AdaptiveSetPoint1Parameter>()
            .WithVariableId("V_Adaptive_trigger")
            .WithSubIndex(11);
    }

    #endregion
}
