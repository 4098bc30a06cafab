using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

/// <summary>
/// The trigger mode of switch 1. The tree names no variable of it: a model that attaches it with
/// none binds none.
/// </summary>
public class Switch1TriggerModeParameter : SwitchTriggerModeParameterBase
{
    public Switch1TriggerModeParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<Switch1TriggerModeParameter>()
            .WithTitle("Trigger mode")
            .WithStates<States>();
}
