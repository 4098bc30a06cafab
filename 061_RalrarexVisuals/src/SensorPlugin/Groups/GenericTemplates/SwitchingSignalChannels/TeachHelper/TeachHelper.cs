/*
 * Runs a teach against a device's teach state parameter. It first checks that the device is
 * neither busy nor waiting for a command, then sends the teach command. It polls until the busy
 * state ends and hands over to HandleWaitState. There the apply command is sent if the device
 * waits for one and it exists. Polling then continues until waiting ends, and success, failure or
 * a timeout is reported. Finally, the command's dependent parameters are refreshed. Subclasses
 * override start validation and wait handling for two-point and dynamic teaches. A shared
 * in-process flag makes overlapping sends return early.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachHelper;

public partial class TeachHelper
{
    public const string NotificationTextTeachNotStarted = "Teach cannot be started";
    public const string NotificationTextApplyTeach = "Apply Teach";
    public const string NotificationTextTeachSucceeded = "Teach succeeded";
    public const string NotificationTextTeachFailed = "Teach failed";
    public const string NotificationDetailsTeachNotStarted = "Teach state must be 'Idle', 'Success' or 'Error'";
    public const string NotificationDetailsApplyTeach = "Apply teach command sent";
    public const string NotificationDetailsTeachSucceeded = "Teach process has finished successfully";
    public const string NotificationDetailsTimeoutBusy = "Teach process is still busy";
    public const string NotificationDetailsTimeoutWaitingForCommand = "Teach process is still waiting for command";

    private readonly INotificationService _notificationService;

    /// <summary>
    /// May be null. HandleWaitState here checks for that, but ApplyTeach does not, so any subclass
    /// that calls ApplyTeach directly must require a non-null command.
    /// </summary>
    protected readonly IDeviceCommand ApplyTeachCommand;
    protected readonly ITeachStateParameter TeachStateParameter;

    /// <summary>
    /// Set and cleared only in SendTeachCommandAndCheckResult; a second send while it is true is
    /// dropped.
    /// </summary>
    protected bool TeachIsInProcess;

    public TeachHelper(ICoreServices coreServices, ITeachStateParameter teachStateParameter,
        IDeviceCommand applyTeachCommand)
    {
        _notificationService = coreServices.NotificationService;
        // The teach state parameter is mandatory because every step reads it; the apply command is
        // not.
        TeachStateParameter = teachStateParameter ?? throw new ArgumentNullException(nameof(teachStateParameter));
        ApplyTeachCommand = applyTeachCommand;
    }

    public async Task TryTeachStatic(IDeviceCommand staticTeachCommand)
    {
        if (!ValidateTeachCanStart())
        {
            return;
        }

        await SendTeachCommandAndCheckResult(staticTeachCommand);
    }

    protected async Task SendTeachCommandAndCheckResult(IDeviceCommand teachCommand)
    {
        // A null command or a running teach returns without a notification.
        if (teachCommand is null || TeachIsInProcess)
        {
            return;
        }

        // The flag is set before the await so a re-entrant call sees it. It is cleared even when
        // sending throws, so later teaches still run.
        TeachIsInProcess = true;

        try
        {
            // With ConfigureAwait(false), the polling and notifications that follow may run on a
            // thread-pool thread instead of the caller's context.
            await teachCommand.SendCommandAsync().ConfigureAwait(false);

            // If the device stays busy through all polls, the timeout error has already been
            // reported and wait handling is skipped.
            if (ValidateBusyStateFinished())
            {
                await HandleWaitState(teachCommand);
            }
        }
        finally
        {
            TeachIsInProcess = false;
        }
    }

    protected virtual bool ValidateTeachCanStart()
    {
        TeachStateParameter.ForceUpdate();

        // Starting is refused only in the waiting or busy state; any other state lets the teach
        // start.
        if (TeachStateParameter.WaitForCommandStateIsActive() || TeachStateParameter.BusyStateIsActive())
        {
            NotifyWarning(NotificationTextTeachNotStarted, NotificationDetailsTeachNotStarted);
            return false;
        }

        return true;
    }

    protected virtual async Task HandleWaitState(IDeviceCommand teachCommand)
    {
        // Applies only when the device is waiting for a command and an apply command was supplied;
        // otherwise the result is read directly.
        if (ApplyTeachCommand is not null && TeachStateParameter.WaitForCommandStateIsActive())
        {
            await ApplyTeach();
        }

        NotifyResultAndUpdateDependentParameters(teachCommand);
    }

    protected async Task ApplyTeach()
    {
        // The info notification follows only after the send completes; if the send throws, it is
        // not shown.
        await ApplyTeachCommand.SendCommandAsync();
        NotifyInfo(NotificationTextApplyTeach, NotificationDetailsApplyTeach);
    }

    protected void NotifyInfo(string text, string details, DisplayOptions options = null)
    {
        _notificationService.NotifyInfo(text, details, options);
    }

    protected void NotifyWarning(string text, string details)
    {
        _notificationService.NotifyWarning(text, details, new DisplayOptions());
    }

    /// <summary>
    /// True once the device has left the busy state; a device still busy after all polls is
    /// reported as a failed teach.
    /// </summary>
    private bool ValidateBusyStateFinished()
    {
        // Polls while the device is busy; a busy state on every poll counts as a timeout.
        if (!IsActiveAfterWaiting(TeachStateParameter.BusyStateIsActive))
        {
            return true;
        }

        NotifyError(NotificationDetailsTimeoutBusy);
        return false;
    }

    /// <summary>
    /// Reports the teach result once the device no longer waits for a command, then reads the
    /// parameters the teach command changed (its dependent parameters, such as the set points).
    /// </summary>
    protected void NotifyResultAndUpdateDependentParameters(IDeviceCommand teachCommand)
    {
        // A timeout is checked first. If the final state is neither a success nor the error state,
        // no notification is sent. The dependent parameters are refreshed in every case.
        if (IsActiveAfterWaiting(TeachStateParameter.WaitForCommandStateIsActive))
        {
            NotifyError(NotificationDetailsTimeoutWaitingForCommand);
        }
        else if (TeachHasSucceeded())
        {
            NotifySuccess();
        }
        else if (TeachHasFailed())
        {
            // The error detail is the title of the device's current teach state.
            NotifyError(TeachStateParameter.ActualStateTitle);
        }

        foreach (var parameter in teachCommand.DependentParameters)
        {
            parameter.ForceUpdate();
        }
    }

    private bool TeachHasSucceeded()
    {
        // A success in any of the three set-point states counts.
        return TeachStateParameter.Sp1SucceededStateIsActive() || TeachStateParameter.Sp2SucceededStateIsActive()
                                                               || TeachStateParameter.Sp1Sp2SucceededStateIsActive();
    }

    private bool TeachHasFailed()
    {
        return TeachStateParameter.ErrorStateIsActive();
    }

    /// <summary>
    /// Caps each wait. There is no delay between polls, so the wait time depends on how long each
    /// ForceUpdate takes.
    /// </summary>
    private const int MaxTeachStatePollCount = 100;

    /// <summary>
    /// Returns true only if the state is still active after every one of the 100 reads. Example: if
    /// the first read is inactive, repeat becomes false and the method returns false after one
    /// poll. If every read is active, the loop runs 100 times (100 down to 1) and returns true.
    /// </summary>
    private bool IsActiveAfterWaiting(Func<bool> isActiveFunc)
    {
        var repeat = true;
        var loopCounter = MaxTeachStatePollCount;

        while (repeat && loopCounter-- > 0)
        {
            TeachStateParameter.ForceUpdate();
            repeat = isActiveFunc.Invoke();
        }

        return repeat;
    }

    private void NotifySuccess()
    {
        _notificationService.NotifySuccess(NotificationTextTeachSucceeded, NotificationDetailsTeachSucceeded,
            new DisplayOptions());
    }

    private void NotifyError(string details)
    {
        _notificationService.NotifyError(NotificationTextTeachFailed, details, new DisplayOptions());
    }
}
