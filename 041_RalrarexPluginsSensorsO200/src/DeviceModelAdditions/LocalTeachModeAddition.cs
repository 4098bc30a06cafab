/*
 * Builds the local teach mode parameter of a device model from two flags fixed at construction.
 * AttachParameters first replaces the parameter's states with the single unlocked state, then
 * appends the optional states whose flags are set.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Plugins.Sensors.O200.DeviceModelAdditions;

/// <summary>
/// Adds the local teach mode: unlocked (0), and optionally the teach key locked (1) and the keyless
/// teach through the teach input (2).
/// </summary>
public class LocalTeachModeAddition : DeviceModelAdditionBase
{
    public LocalTeachModeAddition(bool teachKeyLock, bool teachKeyless)
    {
        _teachKeyLock = teachKeyLock;
        _teachKeyless = teachKeyless;
    }

    public override void AttachParameters()
    {
        // The optional states are added after this overwriting call, so the list they join starts
        // with value 0 alone.
        var parameter = AttachParameter<LocalTeachModeParameter>()
            .WithOverwritingStates(new List<DeviceState> { new(0, LocalTeachModeParameter.States.Unlocked) });

        // Each state keeps a fixed value rather than the next free one. With teachKeyless alone
        // the mode offers 0 and 2, with no 1. With both flags false only unlocked remains.
        if (_teachKeyLock)
            parameter.WithState(new DeviceState(1, LocalTeachModeParameter.States.Locked));

        if (_teachKeyless)
            parameter.WithState(new DeviceState(2, LocalTeachModeParameter.States.TeachInput));
    }

    #region Private fields

    private readonly bool _teachKeyLock;
    private readonly bool _teachKeyless;

    #endregion
}
