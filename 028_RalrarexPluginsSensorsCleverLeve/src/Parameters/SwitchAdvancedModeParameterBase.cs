/*
 * Wraps a long device parameter as a switch advanced-mode setting, maps raw device values to named
 * states, and reports whether the mode is switched on.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public abstract class SwitchAdvancedModeParameterBase : LongParameterDecoratorBase, ISwitchAdvancedModeParameter
{
    protected SwitchAdvancedModeParameterBase(LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// True for either enabled state, whether steady detection is active or inactive, so only the
    /// Disabled state gives false.
    /// </summary>
    public bool IsEnabled() => IsStateActive(States.EnabledSteadyInactive) || IsStateActive(States.EnabledSteadyActive);

    /// <summary>
    /// The device values are set in this table, not by enum order: EnabledSteadyActive has enum
    /// ordinal 0 but device value 3.
    /// </summary>
    protected static IEnumerable<DeviceState> CreateStates() =>
        new List<DeviceState>()
        {
            new(0, States.Disabled),
            new(1, States.EnabledSteadyInactive),
            new(3, States.EnabledSteadyActive)
        };

    public enum States
    {
        [Description("Enabled - Steady detection active")]
        EnabledSteadyActive,

        [Description("Enabled - Steady detection inactive")]
        EnabledSteadyInactive,
        Disabled
    }
}
