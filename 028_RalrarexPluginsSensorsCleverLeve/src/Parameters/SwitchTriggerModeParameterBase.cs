using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

/// <summary>
/// Base of the switches' trigger mode: a window or an adaptive trigger.
/// </summary>
public abstract class SwitchTriggerModeParameterBase : LongParameterDecoratorBase
{
    protected SwitchTriggerModeParameterBase(LongParameter parameter) : base(parameter)
    {
    }

    public enum States
    {
        Window,
        Adaptive
    }
}
