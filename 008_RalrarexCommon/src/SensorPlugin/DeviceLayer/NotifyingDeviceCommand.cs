/*
 * Decorates a device command with user notifications, forwarding every property and all device
 * wiring to the wrapped command. SendCommand posts a short info notice and then delegates.
 * SendCommandAsync instead runs the write as a task that the notification service tracks. That
 * task writes the variable itself and turns a variable error state into an exception so the task
 * faults. It then forces an update of each dependent parameter, reporting progress after each
 * step.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public class NotifyingDeviceCommand : IDeviceCommand
    {
        private static readonly ILogger Logger = Logger<NotifyingDeviceCommand>.Create();
        private readonly IDeviceCommand _command;
        private readonly INotificationService _notificationService;


        public NotifyingDeviceCommand(IDeviceCommand command, INotificationService notificationService)
        {
            _command = command;
            _notificationService = notificationService;
        }

        /// <inheritdoc />
        public string VariableId => _command.VariableId;

        /// <inheritdoc />
        public ulong Value => _command.Value;

        /// <inheritdoc />
        public ISensorVariable<ulong?> Variable => _command.Variable;

        /// <inheritdoc />
        public IList<IDeviceParameter> DependentParameters => _command.DependentParameters;

        /// <inheritdoc />
        public string Title
        {
            get => _command.Title;
            set => _command.Title = value;
        }

        public string TitleToolTip
        {
            get => _command.TitleToolTip;
            set => _command.TitleToolTip = value;
        }

        public TimeSpan? BeforeExecutionDelay => _command.BeforeExecutionDelay;

        public void AddDependentParameter(IDeviceParameter parameter)
        {
            _command.AddDependentParameter(parameter);
        }

        public void SetSyncEngine(IVariableSyncEngine syncEngine)
        {
            _command.SetSyncEngine(syncEngine);
        }

        public void AssignDevice(Devices.ISensor sensor)
        {
            _command.AssignDevice(sensor);
        }

        public void UnAssignDevice()
        {
            _command.UnAssignDevice();
        }

        public bool IsDeviceAssigned => _command.IsDeviceAssigned;

        public bool SendCommand()
        {
                
            // The notice is shown before the wrapped command runs and regardless of its result,
            // which is returned unchanged.
            _notificationService.NotifyInfo("Command sent to sensor", (Title ?? "Action") + " in progress.", new DisplayOptions(DisplayDuration.For5Seconds));

            return _command.SendCommand();
        }

        /// <inheritdoc />
        public async Task SendCommandAsync()
        {
            var commandProgress = new StringProgress();
            // Created unstarted so the notification service receives the task and its options
            // before it begins running.
            var task = new Task(() =>
            {
                SendCommandAndObserveProgress(commandProgress);
            });
            var taskOptions = new TaskOptions((Title ?? "Action") + " in progress...", "This may take up to 10 seconds.", commandProgress);
            taskOptions.AddCompletionInfo((Title ?? "Action") + " successful", string.Empty);
            taskOptions.AddFaultedInfo((Title ?? "Action") + " failed", string.Empty);
            _notificationService.Notify(task, taskOptions, new DisplayOptions(DisplayDuration.For1Second, DisplayDuration.For5Seconds));
            try
            {
                task.Start();
                // A failure of the task is caught here and not rethrown to the caller; it is
                // reported through progress and the log, while the faulted task drives the failure
                // message.
                await task;
            }
            catch (Exception ex)
            {
                commandProgress.Report("Command could not be executed.");
                Logger.Warning(ex, $"Error while sending command \"{Title}\"");
            }
        }

        private void SendCommandAndObserveProgress(StringProgress progress)
        {
            if (BeforeExecutionDelay.HasValue)
            {
                // Blocks the worker thread running the task, not the caller.
                Thread.Sleep(BeforeExecutionDelay.Value);
            }

            // Writes the command value directly through the variable instead of calling the
            // wrapped command's SendCommand.
            Variable.Value = Value;
            Variable.WriteToDevice();
            if (Variable.State is IVariableErrorState variableError)
            {
                // Throwing here faults the task, which the notification service shows as failed
                // and SendCommandAsync catches.
                throw variableError.Error;
            }
            progress.Report("Command successfully sent to device.");

            UpdateDependentParametersAndObserveProgress(progress);
        }

        private void UpdateDependentParametersAndObserveProgress(StringProgress progress)
        {
            // Counting starts at 1 so each report gives the number of parameters updated so far;
            // with no dependents nothing is reported after the send message.
            var count = 1;
            foreach (var parameter in DependentParameters)
            {
                parameter.ForceUpdate();
                progress.Report($"Updated {count} Parameters.");
                count++;
            }
        }
    }
}
