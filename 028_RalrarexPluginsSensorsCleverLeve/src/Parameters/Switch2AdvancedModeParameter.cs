/*
 * Exposes switch 2's advanced mode as a long parameter. It reuses the state handling of
 * SwitchAdvancedModeParameterBase and implements ISwitch2AdvancedModeParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class Switch2AdvancedModeParameter(LongParameter parameter) : SwitchAdvancedModeParameterBase(parameter), ISwitch2AdvancedModeParameter
{
    /// <summary>
    /// Because this method is static and declared new, callers must name this type to get the
    /// sub-index 13 settings. The base's CreateStates supplies the state list passed to
    /// WithOverwritingStates.
    /// </summary>
    public static new IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<Switch2AdvancedModeParameter>()
            .WithVariableId("V_Adaptive_trigger")
            .WithSubIndex(13)
            .WithOverwritingStates(CreateStates());
}
