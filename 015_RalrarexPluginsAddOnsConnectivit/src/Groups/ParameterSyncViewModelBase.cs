/*
 * Abstract base for the device-synchronization group on the IODD table document. ReadAll reads
 * every readable sensor variable on a background task, shows a progress notification tied to that
 * task, and cancels the task if the sensor starts disposing. CanReadAll is false while a read runs
 * and is restored afterwards whatever the outcome. Subclasses supply the variables and must set
 * _sensor before ReadAll is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.IoddTable;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ChangeTracking;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups;

public abstract class ParameterSyncViewModelBase : GroupContentViewModelBase, IGroupAware<IHaveChangeTracker>
{
    private static readonly ILogger Logger = global::Ralrarex.Common.Logging.Logger<IoddParameterSyncViewModel>.Create();
    protected readonly INotificationService _notificationService;
    protected ISensor? _sensor;

    /// <summary>
    /// Starts true so reading is allowed before any run; the setter raises a change notification
    /// only when the value actually changes.
    /// </summary>
    private bool _canReadAll = true;

    protected ParameterSyncViewModelBase(INotificationService notificationService)
    {
        _notificationService = notificationService;
    }

    public override string DisplayName => "Device Synchronization";

    public bool CanReadAll
    {
        get => _canReadAll;

        protected set
        {
            if (value == _canReadAll)
            {
                return;
            }

            _canReadAll = value;
            NotifyOfPropertyChange();
        }
    }

    public override int SortingIndex => 5;

    /// <summary>
    /// Empty hooks for the change-tracker group contract; derived classes may override them.
    /// </summary>
    public virtual void Attach(IHaveChangeTracker instance)
    {
    }

    public virtual void Detach(IHaveChangeTracker instance)
    {
    }

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is IoddTableViewModel;
    }

    public async Task ReadAll()
    {
        try
        {
            // Cleared first so that a second ReadAll cannot start while this one runs; the finally
            // block sets it back.
            CanReadAll = false;

            var variables = GetReadableVariables();

            // The progress total is the count of GetReadableVariables, while ReadAllInternal
            // increments it once per readable entry of GetVariableList, so it reaches its total
            // only when both agree.
            var progress = new IncrementalCountProgress(variables.Length);

            var cts = new CancellationTokenSource();
            var cancellationToken = cts.Token;

            var readTask = Task.Run(() => ReadAllInternal(progress, cancellationToken), cancellationToken);

            ShowReadAllNotification(readTask, progress, variables);

            try
            {
                // _sensor must be non-null here; the trigger cancels cts while the sensor is being
                // disposed, which ends the task with OperationCanceledException.
                using (new CancelOnSensorDisposingTrigger(cts, _sensor!))
                {
                    await readTask;
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (ParameterOperationErrorsException)
            {
            }
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "Exception during ReadAll");
            _notificationService.NotifyError("Error reading parameters", "There was an unexpected error while reading all parameters");
        }
        finally
        {
            CanReadAll = true;
        }
    }

    private void ReadAllInternal(IncrementalCountProgress progress, CancellationToken cancellationToken)
    {
        var variableErrors = false;

        foreach (var v in GetVariableList())
        {
            // Cancellation is checked only between variables, so a read already in progress
            // finishes before the loop stops.
            cancellationToken.ThrowIfCancellationRequested();

            if (!v.IsReadable)
            {
                continue;
            }

            v.ReadFromDevice();
            progress.Increment();

            // A failed variable does not stop the loop; the flag makes the task fault once, after
            // every remaining variable has been tried.
            if (v.State.Type == VariableState.Error)
            {
                variableErrors = true;

                Logger.Warning("Error reading variable " + v.Id);
            }
        }

        if (variableErrors)
        {
            throw new ParameterOperationErrorsException("Not all variables were read successfully");
        }
    }

    private void ShowReadAllNotification(Task task, CountProgress progress, ISensorVariable[] readableVariables)
    {
        var options = new TaskOptions("Reading parameters...", "All device parameters are being read.", progress);

        // With Total 1 the message is "1 parameter has been read successfully."; with Total 3 it
        // is "3 parameters have been read successfully."
        var plural = progress.Total != 1;
        string pluralSuffix = plural ? "s" : string.Empty;
        string pluralHave = plural ? "have" : "has";

        options.AddCompletionInfo(
            "Finished reading parameters",
            $"{progress.Total} parameter{pluralSuffix} {pluralHave} been read successfully.");

        // Passed as lambdas so the error text is built when the fault is shown, from the
        // variables' states at that time.
        options.AddFaultedInfo(
            () => "Error reading parameters",
            () => new ItemContextErrorStateInfo(CreateContextsForVariables(readableVariables)).ToString()!);

        options.AddCanceledInfo(
            "Read parameters canceled",
            "The read operation has been canceled due to a device disconnect.");

        // Infinite so the outcome stays visible until the user dismisses it.
        _notificationService.Notify(task, options, new(DisplayDuration.Infinite));
    }

    private ItemContext[] CreateContextsForVariables(IEnumerable<ISensorVariable> variables)
    {
        // State is supplied as a getter rather than a snapshot, so each context reports the
        // variable's current state when read.
        return variables.Select(x => new ItemContext(x.Item, null, null, () => x.State)).ToArray();
    }

    protected abstract ISensorVariable[] GetReadableVariables();

    protected abstract List<ISensorVariable> GetVariableList();
}
