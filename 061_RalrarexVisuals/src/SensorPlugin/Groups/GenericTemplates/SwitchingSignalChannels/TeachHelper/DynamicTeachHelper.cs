/*
 * Runs a dynamic teach as a start and a stop call on top of TeachHelper. Start uses the base start
 * validation, marks the start phase and sends the start command. If the device then waits for a
 * command, the wait-state override only reports that it is waiting for stop and returns. Stop
 * requires the wait-for-command state, clears the start mark and sends the stop command. After
 * that, the wait state leads to the apply command and the result report. The start mark is the
 * state the two calls share.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachHelper;

public class DynamicTeachHelper : TeachHelper
{
    public const string NotificationTextWaitForStop = "Wait for stop teach";
    public const string NotificationTextStopNotStarted = "Stop teach failed";
    public const string NotificationDetailsWaitForStop = "Dynamic teach process is waiting for stop command...";
    public const string NotificationDetailsStopNotStarted = "Teach state must be 'Waiting for command'";

    /// <summary>
    /// Set by a start call and cleared by a stop call; HandleWaitState reads it to choose between
    /// waiting for stop and applying.
    /// </summary>
    private bool _isDynamicTeachStart;

    public DynamicTeachHelper(ICoreServices coreServices, ITeachStateParameter teachStateParameter,
        IDeviceCommand applyTeachCommand) : base(coreServices, teachStateParameter, applyTeachCommand)
    {
        // Unlike the base class, the apply command is required, because the stop phase calls
        // ApplyTeach without a null check.
        if (applyTeachCommand == null)
        {
            throw new ArgumentNullException(nameof(applyTeachCommand));
        }
    }

    public async Task TryStartDynamicTeach(IDeviceCommand startDynamicTeachCommand)
    {
        if (!ValidateTeachCanStart())
        {
            return;
        }

        // The mark is set before sending because HandleWaitState runs inside
        // SendTeachCommandAndCheckResult. If that call returns early (null command or a teach
        // already running), the mark stays set.
        _isDynamicTeachStart = true;
        await SendTeachCommandAndCheckResult(startDynamicTeachCommand);
    }

    public async Task TryStopDynamicTeach(IDeviceCommand stopDynamicTeachCommand)
    {
        if (!ValidateTeachCanStop())
        {
            return;
        }

        _isDynamicTeachStart = false;
        await SendTeachCommandAndCheckResult(stopDynamicTeachCommand);
    }

    /// <summary>
    /// Runs after the busy state has ended. In the start phase, a waiting device means the dynamic
    /// teach is running, so nothing is applied or reported yet.
    /// </summary>
    protected override async Task HandleWaitState(IDeviceCommand teachCommand)
    {
        if (TeachStateParameter.WaitForCommandStateIsActive())
        {
            if (_isDynamicTeachStart)
            {
                NotifyInfo(NotificationTextWaitForStop, NotificationDetailsWaitForStop, new DisplayOptions());
                // Returning here skips the result report and the dependent-parameter refresh; both
                // happen after the stop call.
                return;
            }

            await ApplyTeach();
        }

        // Reached when the device is not waiting for a command, or after the apply command was
        // sent in the stop phase.
        NotifyResultAndUpdateDependentParameters(teachCommand);
    }

    private bool ValidateTeachCanStop()
    {
        // The state is refreshed before it is read, so the check uses the device's current state.
        TeachStateParameter.ForceUpdate();

        if (TeachStateParameter.WaitForCommandStateIsActive())
        {
            return true;
        }

        NotifyWarning(NotificationTextStopNotStarted, NotificationDetailsStopNotStarted);

        return false;
    }
}
