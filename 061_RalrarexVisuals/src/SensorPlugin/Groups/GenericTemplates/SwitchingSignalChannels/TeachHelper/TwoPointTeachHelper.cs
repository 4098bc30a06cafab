/*
 * Runs a two-point teach in two calls on top of TeachHelper. Point 1 may start only when the
 * device is neither busy nor waiting for a command. If the device waits afterwards, the helper
 * only reports that it is waiting for point 2 and returns. Point 2 may start only while the device
 * waits for a command. After it is sent, a still-waiting device gets the apply command before the
 * result is reported. The two point flags record which call is running and are read by both
 * overrides.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachHelper;

public class TwoPointTeachHelper : TeachHelper
{
    public const string NotificationTextWaitForTp2 = "Wait for teach point 2";
    public const string NotificationDetailsWaitForTp2 = "Teach process is waiting for teach point 2...";
    public const string NotificationDetailsTeach2NotStarted = "Teach state must be 'Waiting for command'";

    private bool _isTp1;
    private bool _isTp2;

    public TwoPointTeachHelper(ICoreServices coreServices, ITeachStateParameter teachStateParameter,
        IDeviceCommand applyTeachCommand) : base(coreServices, teachStateParameter, applyTeachCommand)
    {
        // The apply command is required, because the point-2 path calls ApplyTeach without a null
        // check.
        if (applyTeachCommand == null)
        {
            throw new ArgumentNullException(nameof(applyTeachCommand));
        }
    }

    public async Task TryTeachTwoPoint1(IDeviceCommand teachCommand)
    {
        // The flags are set before validation because the overridden ValidateTeachCanStart reads
        // them to choose the rule.
        _isTp1 = true;
        _isTp2 = false;

        if (!ValidateTeachCanStart())
        {
            return;
        }

        await SendTeachCommandAndCheckResult(teachCommand);
    }

    public async Task TryTeachTwoPoint2(IDeviceCommand teachCommand)
    {
        _isTp1 = false;
        _isTp2 = true;

        if (!ValidateTeachCanStart())
        {
            return;
        }

        await SendTeachCommandAndCheckResult(teachCommand);
    }

    protected override bool ValidateTeachCanStart()
    {
        TeachStateParameter.ForceUpdate();

        if (_isTp1)
        {
            if (TeachStateParameter.WaitForCommandStateIsActive() || TeachStateParameter.BusyStateIsActive())
            {
                // The flag is cleared on rejection, so a later HandleWaitState does not treat the
                // device as being in point 1.
                _isTp1 = false;
                NotifyWarning(NotificationTextTeachNotStarted, NotificationDetailsTeachNotStarted);
                return false;
            }

            return true;
        }

        if (_isTp2)
        {
            if (!TeachStateParameter.WaitForCommandStateIsActive())
            {
                _isTp2 = false;
                NotifyWarning(NotificationTextTeachNotStarted, NotificationDetailsTeach2NotStarted);
                return false;
            }

            return true;
        }

        // With neither flag set, for example when the inherited TryTeachStatic is called, the
        // teach is refused without a notification.
        return false;
    }

    protected override async Task HandleWaitState(IDeviceCommand teachCommand)
    {
        // If the device is no longer waiting after either point, the result is reported directly.
        if (TeachStateParameter.WaitForCommandStateIsActive())
        {
            if (_isTp1)
            {
                NotifyInfo(NotificationTextWaitForTp2, NotificationDetailsWaitForTp2, new DisplayOptions());
                // Returning here skips the result report and the dependent-parameter refresh until
                // point 2 completes.
                return;
            }

            await ApplyTeach();
        }

        NotifyResultAndUpdateDependentParameters(teachCommand);
    }
}
