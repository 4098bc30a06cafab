/*
 * Describes switch 2's output settings as a long parameter using SwitchOutputSettingsParameterBase
 * and ISwitch2OutputSettingsParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class Switch2OutputSettingsParameter(LongParameter parameter) : SwitchOutputSettingsParameterBase(parameter), ISwitch2OutputSettingsParameter
{
    /// <summary>
    /// Sets only the states from the base's CreateStates. Unlike the other switch 2 builders, it
    /// gives no variable id and no sub-index.
    /// </summary>
    public static new IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<Switch2OutputSettingsParameter>()
            .WithOverwritingStates(CreateStates());

}
