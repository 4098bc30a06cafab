/*
 * Writes the pending parameter changes of the selected IO-Link sensor to the device, either one by
 * one or as a block download framed by the ParamDownloadStart and ParamDownloadEnd system
 * commands. UpdateCurrentItem records the sensor and whether it supports both commands, and
 * UseBlockDownload combines that with the user's choice. WriteAll picks the path. The block path
 * runs the writes on a background task and shows a progress notification; when the device rejects
 * the set as inconsistent, it reads the changed variables back. The group is hidden on the process
 * data viewer tab and matches only the document types passed in.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.Versioning;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.IoLink.ErrorHandling;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Dashboard;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ChangeTracking;
using Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels;
using Ralrarex.Common.Devices.IoLink.Variables;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups;

public class IoddParameterSyncViewModel : IoddSyncViewModelBase
{
    /// <summary>
    /// Exact document types this group belongs to; they also decide IsDashboard once at
    /// construction.
    /// </summary>
    private readonly IEnumerable<Type> _associatedDocTypes;
    
    private IIoLinkSensor? _ioLinkSensor;
    private bool _isBlockDownloadAvailable;
    private bool _isDashboard;
    private bool _useBlockDownload;

    public IoddParameterSyncViewModel(INotificationService notificationService, IEnumerable<Type> associatedDocTypes)
        : base(notificationService)
    {
        _associatedDocTypes = associatedDocTypes;

        IsDashboard = _associatedDocTypes.Any(x => x == typeof(SensorDashboardDocViewModel));
    }

    public bool IsBlockDownloadAvailable
    {
        get => _isBlockDownloadAvailable;
        set => Set(ref _isBlockDownloadAvailable, value);
    }

    public bool UseBlockDownload
    {
        // The stored choice only counts while the current sensor supports block download, so a
        // choice made on one sensor is off for a sensor that lacks either command.
        get => _useBlockDownload && _isBlockDownloadAvailable;
        set => Set(ref _useBlockDownload, value);
    }

    public bool IsDashboard
    {
        get => _isDashboard;
        set
        {
            Set(ref _isDashboard, value);
            // ChangesVisible depends on IsDashboard, so it is re-announced together with it.
            NotifyOfPropertyChange(nameof(ChangesVisible));
        }
    }

    /// <summary>
    /// With Changes null the comparison is false, so the list stays hidden; it also stays hidden on
    /// the dashboard.
    /// </summary>
    public bool ChangesVisible => Changes?.Count > 0 && !IsDashboard;

    public override void SetTab(ITabItem? tab)
    {
        // Visible on every tab except the process data viewer, the opposite of
        // IoddSignalSyncViewModel.
        IsVisible = tab is not ProcessDataViewerTabItemViewModel;
    }

    public override bool IsGroupAssociatedWith(IItemModelContainer? item, IDocViewModel? doc)
    {
        if (item!.ItemModel is not IIoLinkSensor)
        {
            return false;
        }

        // Compares exact runtime types, so a subclass of an associated document type does not
        // match.
        return _associatedDocTypes.Where(d => doc!.GetType() == d).Any();
    }

    public override void UpdateCurrentItem(IItemModelContainer? item)
    {
        base.UpdateCurrentItem(item);

        // An item that is not an IO-Link sensor leaves the previous sensor and the block download
        // flag as they were.
        if (item?.ItemModel is IIoLinkSensor ioLinkSensor)
        {
            _sensor = ioLinkSensor;
            _ioLinkSensor = ioLinkSensor;

            // Block download needs both the start and the end command; either one alone is not
            // enough.
            if (_ioLinkSensor.IoddExt.IsSystemCommandSupported(SystemCommand.ParamDownloadStart) &&
                _ioLinkSensor.IoddExt.IsSystemCommandSupported(SystemCommand.ParamDownloadEnd))
            {
                IsBlockDownloadAvailable = true;
            }
            else
            {
                IsBlockDownloadAvailable = false;
            }
        }
    }

    public override async Task WriteAll()
    {
        try
        {
            // UseBlockDownload already folds in availability, so it is false on sensors without
            // both commands.
            if (UseBlockDownload)
            {
                await WriteParametersWithBlockTransfer();
            }
            else
            {
                await WriteParametersWithoutBlockTransfer();
            }
        }
        catch (Exception e)
        {
            // Any failure escaping either path ends here, logged and shown as one generic error.
            Logger.Error(e, "Exception during WriteAll");
            _notificationService.NotifyError(
                "Error writing changes",
                "There was an unexpected error while writing all changes");
        }
    }

    protected override void Changes_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        // Raised before the base handler so the visibility follows each change to the list.
        NotifyOfPropertyChange(nameof(ChangesVisible));
        base.Changes_CollectionChanged(sender, e);
    }

    private async Task WriteParametersWithBlockTransfer()
    {
        // The IDs are taken before writing so the same variables can be read back afterwards,
        // whatever Changes holds by then.
        var changedVariableIds = Changes.Select(c => c.Id).ToList();
        var progress = new IncrementalCountProgress(Changes.Count);
        var cts = new CancellationTokenSource();
        
        var backgroundTask = Task.Run(
            () =>
            {
                // Start and end frame the writes, and end is sent from the finally so it also goes
                // out when a write or cancellation throws.
                _ioLinkSensor.IoddExt.ExecuteSystemCommand(SystemCommand.ParamDownloadStart);

                IVariableState variableState;
                try
                {
                    WriteAllInternal(progress, cts.Token);
                }
                finally
                {
                    variableState = _ioLinkSensor.IoddExt.ExecuteSystemCommand(SystemCommand.ParamDownloadEnd);
                }
                
                // An error state from the end command is thrown only when the writes succeeded; an
                // exception from the writes propagates instead.
                if (variableState is ErrorVariableState errorState)
                {
                    throw errorState.Error;
                }
            },
            cts.Token);

        // The notification is set up before awaiting, so it is given the task from the start.
        ShowWriteAllWithBlockTransferNotification(backgroundTask, progress);

        try
        {
            // The trigger is bound to the token source and the sensor only while the transfer is
            // awaited.
            using (new CancelOnSensorDisposingTrigger(cts, _sensor))
            {
                await backgroundTask;
            }
        }
        catch (OperationCanceledException)
        {
        }
        catch (ParameterOperationErrorsException)
        {
            // When we have unwritten variables, the device will actively reject them due to an inconsistent parameter set error.
        }
        catch (IoLinkException e)
        {
            // After an inconsistent parameter set the device resets the values, so they are read back.
            if (e.HasInconsistentParameterSetErrorCode())
            {
                // Each changed ID is looked up again among the sensor's variables, and IDs that
                // are no longer present are skipped by the null check.
                foreach (var changedVariableId in changedVariableIds)
                {
                    _ioLinkSensor.IoddExt.Variables.FirstOrDefault(v => v.Id == changedVariableId)?.ReadFromDevice();
                }
            }
        }
        catch (Exception e)
        {
            // Other failures are logged and not rethrown, so WriteAll's generic error notification
            // does not appear for them.
            Logger.Error(e, "Exception during WriteParametersWithBlockTransfer");
        }
    }

    private void WriteAllInternal(IncrementalCountProgress progress, CancellationToken cancellationToken)
    {
        // Iterates a copy, so Changes may change while items are written.
        foreach (var itemContext in Changes.ToArray())
        {
            // Cancellation is checked before each item, so it takes effect between writes.
            cancellationToken.ThrowIfCancellationRequested();

            itemContext.Write();
            progress.Increment();
        }

        // Any change still listed after the loop turns the whole transfer into a failure.
        if (Changes.Any())
        {
            throw new ParameterOperationErrorsException("Not all changes were written successfully");
        }
    }

    private void ShowWriteAllWithBlockTransferNotification(Task task, IncrementalCountProgress progress)
    {
        var taskOptions = new TaskOptions(
            "Sending parameters...",
            "All changed parameters are being sent to the device.",
            progress);

        // With Total 1 the text reads "1 changed parameter has been written successfully."; with 3
        // it reads "3 changed parameters have been written successfully."
        var (totalPText, haveText) = progress.Total == 1 ? (string.Empty, "has") : ("s", "have");

        taskOptions.AddCompletionInfo(
            "Finished writing parameters",
            $"{progress.Total} changed parameter{totalPText} {haveText} been written successfully.");

        const string errorTitle = "Error verifying parameters";
        const string errorMessage = "Changed variables were rejected by the device.";

        taskOptions.AddFaultedInfo(errorTitle, errorMessage);
        // A canceled transfer shows the same rejection text as a faulted one.
        taskOptions.AddCanceledInfo(errorTitle, errorMessage);

        _notificationService.Notify(
            task,
            taskOptions,
            new(duration: DisplayDuration.For30Seconds));
    }
}
