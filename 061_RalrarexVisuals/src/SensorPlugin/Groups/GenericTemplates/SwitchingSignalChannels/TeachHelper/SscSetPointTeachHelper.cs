/*
 * Keeps a device's teach channel selection on a required state and runs set-point teaches through
 * the shared teach helpers. Before each teach, the channel selection is switched to the required
 * state when the device has that parameter. Static teaches go to a plain TeachHelper. Dynamic
 * teaches go to a DynamicTeachHelper, which exists only when the device offers an apply command.
 * Both helpers use the same teach state parameter.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachHelper;

public class SscSetPointTeachHelper<T> where T : class, IDeviceModel
{
    private readonly T _deviceModel;
    /// <summary>
    /// Stored as Enum so it can be passed as-is to the selection parameter's IsStateActive and
    /// SetActiveState.
    /// </summary>
    private readonly Enum _requiredTeachChannelState;

    private readonly DynamicTeachHelper _dynamicTeachHelper;
    private readonly TeachHelper _teachHelper;

    public SscSetPointTeachHelper(T deviceModel, TeachChannelSelectionParameter.States requiredTeachChannelState,
        ICoreServices coreServices)
    {
        _deviceModel = deviceModel;
        _requiredTeachChannelState = requiredTeachChannelState;

        // If this yields null, the TeachHelper constructor below throws ArgumentNullException.
        var teachStateParameter = deviceModel.GetParameter<ITeachStateParameter>();

        // The apply command is optional; when it is missing, the dynamic helper is not created and
        // the dynamic teach methods do nothing.
        var applyTeachCommand = deviceModel.HasCommand<IApplyTeachCommand>()
            ? deviceModel.GetCommand<IApplyTeachCommand>()
            : null;

        if (applyTeachCommand is not null)
        {
            _dynamicTeachHelper =
                new DynamicTeachHelper(coreServices, teachStateParameter, applyTeachCommand);
        }

        // The plain helper accepts a null apply command; its HandleWaitState then skips the apply
        // step and only reports the result.
        _teachHelper = new TeachHelper(coreServices, teachStateParameter, applyTeachCommand);
    }

    public async Task TryStartDynamicTeach(IDeviceCommand startDynamicTeachCommand)
    {
        // Without an apply command, the call returns without any notification.
        if (_dynamicTeachHelper is null) return;
        // The channel is switched before the helper validates the teach state, so a teach that is
        // then rejected still leaves the new selection in place.
        SetRequiredTeachChannelState();
        await _dynamicTeachHelper.TryStartDynamicTeach(startDynamicTeachCommand);
    }

    public async Task TryStopDynamicTeach(IDeviceCommand stopDynamicTeachCommand)
    {
        if (_dynamicTeachHelper is null) return;
        SetRequiredTeachChannelState();
        await _dynamicTeachHelper.TryStopDynamicTeach(stopDynamicTeachCommand);
    }

    public async Task TryTeachSetPointStatic(IDeviceCommand staticTeachCommand)
    {
        SetRequiredTeachChannelState();
        await _teachHelper.TryTeachStatic(staticTeachCommand);
    }

    /// <summary>
    /// Does nothing when the device has no channel selection parameter, and writes only when the
    /// active state differs from the required one.
    /// </summary>
    private void SetRequiredTeachChannelState()
    {
        if (_deviceModel.HasParameter<ITeachChannelSelectionParameter>())
        {
            var teachChannelSelection = _deviceModel.GetParameter<ITeachChannelSelectionParameter>();

            if (!teachChannelSelection.IsStateActive(_requiredTeachChannelState))
            {
                teachChannelSelection.SetActiveState(_requiredTeachChannelState);
            }
        }
    }
}
