/*
 * Wraps a long device parameter as a switch trigger type, which selects window or adaptive
 * triggering by its raw value.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public abstract class SwitchTriggerTypeParameterBase : LongParameterDecoratorBase
{
    protected SwitchTriggerTypeParameterBase(LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Raw 2 means Window and raw 128 means Adaptive; the enum ordinals 0 and 1 are not the values
    /// the device uses.
    /// </summary>
    protected static IEnumerable<DeviceState> CreateStates() =>
        new List<DeviceState>()
        {
            new(2, States.Window),
            new(128, States.Adaptive)
        };

    public enum States
    {
        Window,
        Adaptive
    }
}
