/*
 * Presents a single device command as a table row with a button. The button has an action only
 * when a device is present and the variable holds an unsigned integer. Pressing it posts an info
 * notification, writes the variable on a background task, and then reports either success or the
 * variable's error text. The row's value, name and data item come from the command info, falling
 * back to an empty string, false or null when a part is missing.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Logging;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Ranges;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Ralrarex.Visuals.UserControls.DeviceTable.IoLink.VariableInfo;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Flex.ViewModels;

public class FlexButtonViewModel : LeafItemViewModelBase, IPinnable, Ralrarex.Common.Interfaces.IHaveDataItem
{
    private readonly CommandInfo _info;
    private readonly INotificationService _notificationService;
    private readonly ISensorVariable _variable;
    private readonly ILogger _logger = Ralrarex.Common.Logging.Logger<FlexButtonViewModel>.Create();

    public FlexButtonViewModel(CommandInfo info, ISensorVariable variable, IPinningContext pinningContext, bool hasDevice, INotificationService notificationService)
        : base(pinningContext)
    {
        _info = info;
        _variable = variable;
        _notificationService = notificationService;
        Name = variable.Id;
        // GetButtonTitle dereferences _info.SingleValue, so both must be non-null at construction.
        // Without a device the editor gets a null action.
        ValueEditor = new CommandItemViewModel(GetButtonTitle(), hasDevice ? CreateCommandExecutor(variable) : null);
        Description = _info.Description;
    }

    public string Value => _info?.SingleValue?.Value?.ToString() ?? string.Empty;

    public string ValueName => _info?.SingleValue?.Name ?? string.Empty;

    public bool IsValueNameExplicitlySet => _info?.SingleValue?.IsNameExplicitlySet ?? false;

    public object ValueEditor { get; set; }

    public bool Downloading => false;

    public string Access => string.Empty;

    public RangeInfo RangeInfo => new UnknownRangeInfo();

    public string Description { get; set; }

    public IEnumerable<string> Children => null;

    /// <summary>
    /// Joins the variable id and the command value, e.g. id "Reset" and value 3 give "Reset_3".
    /// </summary>
    public override string UniqueId => $"{_variable.Id}_{_info.SingleValue.Value}";

    public override Caliburn.Micro.Screen InfoViewModel => new IoddVariableInfoPopupViewModel(this);

    public IDataItem Item => _info?.DataItem;

    private Action CreateCommandExecutor(ISensorVariable variable)
    {
        // Any other variable type yields no action, which leaves the button without a command.
        if (variable is ISensorVariable<ulong?> uIntegerSensorVariable)
        {
            return () =>
            {
                NotifyCommandSent(false);
                var progress = new StringProgress();
                // Exceptions are caught and logged inside the task, so it completes normally and
                // no result notification is raised for them.
                var task = Task.Run(() =>
                {
                    try
                    {
                        ((ISensorVariable)uIntegerSensorVariable).WriteToDevice();
                        CheckStateAndNotifyError(uIntegerSensorVariable);
                        return Task.CompletedTask;
                    }
                    catch (Exception exception)
                    {
                        _logger.Error(exception, "Error during flex command execution.");
                        return Task.CompletedTask;
                    }
                });

                // The running task is handed to the notification service with a 30-second display
                // duration.
                _notificationService.Notify(task, new TaskOptions("Executing command...", "This may take up to 30 seconds.", progress), new DisplayOptions(false, DisplayDuration.For30Seconds));
            };
        }

        return null;
    }

    private void CheckStateAndNotifyError(ISensorVariable sensorVariable)
    {
        // Runs on the background thread after the write. Any state that implements
        // IVariableErrorState counts as a failure; any other state counts as success.
        if (sensorVariable.State is IVariableErrorState errorState)
        {
            _notificationService.NotifyError("Error executing command", errorState.ErrorText, new DisplayOptions(DisplayDuration.For5Seconds), null);
        }
        else
        {
            _notificationService.NotifySuccess("Success", "Command " + sensorVariable.Id + " successfully executed", new DisplayOptions(DisplayDuration.For5Seconds), null);
        }
    }

    private void NotifyCommandSent(bool modifiesOtherVariables)
    {
        // With the title "Reset" the text is "Reset in progress."; a null title becomes "Action".
        var message = (GetButtonTitle() ?? "Action") + " in progress.";
        if (modifiesOtherVariables)
        {
            message += " Modified variables will be updated.";
        }

        _notificationService.NotifyInfo("Command sent to device", message, new DisplayOptions(DisplayDuration.For5Seconds), null);
    }

    private string GetButtonTitle()
    {
        // When a value exists, the value's name is preferred, falling back to the data item name.
        // Without a value, the data item name is used.
        return _info.SingleValue.Value != null
            ? _info.SingleValue.Name ?? _info.DataItem.Name
            : _info.DataItem.Name;
    }
}
