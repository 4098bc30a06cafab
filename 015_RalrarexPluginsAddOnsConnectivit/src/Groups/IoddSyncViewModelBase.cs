/*
 * Provides the shared logic for IODD-table groups that track a sensor's changed parameters and
 * write or undo them all at once. Attach takes the change tracker's ChangedParameters collection
 * as Changes and listens to it, so CanWriteAll and CanUndoAll are refreshed on every change.
 * Detach stops listening and clears Changes. UpdateCurrentItem stores the IO-Link sensor, and the
 * variable getters read from it. WriteAll copies the pending changes, writes them one by one on a
 * background task, and shows a progress notification that reports success, failure or
 * cancellation.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ChangeTracking;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups
{
    public abstract class IoddSyncViewModelBase : ParameterSyncViewModelBase, IDependOnSelectedTab
    {
        protected static readonly ILogger Logger = Logger<IoddSignalSyncViewModel>.Create();
        private IIoLinkSensor _ioLinkSensor;

        protected IoddSyncViewModelBase(INotificationService notificationService) : base(notificationService)
        {
        }

        /// <summary>
        /// Both flags are false while detached or when nothing is pending.
        /// Changes_CollectionChanged re-raises them after each add or remove.
        /// </summary>
        public bool CanWriteAll => Changes != null && Changes.Any();
        public bool CanUndoAll => Changes != null && Changes.Any();
        public ObservableCollection<ItemContext> Changes { get; private set; }

        public override void Attach(IHaveChangeTracker instance)
        {
            Logger.Debug("Attach IHaveChangeTracker");
            // With no tracker, Changes and any existing subscription are left as they are.
            if (instance.ChangeTracker == null)
            {
                return;
            }

            // Changes holds the tracker's own collection, so writes and undos that remove entries
            // there show up here and in WriteAllInternal's final check.
            Changes = instance.ChangeTracker.ChangedParameters;
            if (Changes != null)
            {
                Changes.CollectionChanged += Changes_CollectionChanged;
            }

            NotifyOfPropertyChange("Changes");
        }

        public override void Detach(IHaveChangeTracker instance)
        {
            Logger.Debug("Detach IHaveChangeTracker");
            if (Changes != null)
            {
                Changes.CollectionChanged -= Changes_CollectionChanged;
            }

            Changes = null;
            NotifyOfPropertyChange("Changes");
        }

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The item is not checked. Only the document type decides whether this group is shown.
            return doc is Docs.IoddTable.IoddTableViewModel;
        }

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);
            // An item that is not an IO-Link sensor keeps the previous sensor. Both the base
            // class's _sensor and the typed _ioLinkSensor are updated together.
            if (item?.ItemModel is IIoLinkSensor ioLinkSensor)
            {
                _sensor = ioLinkSensor;
                _ioLinkSensor = ioLinkSensor;
            }
        }

        public abstract void SetTab(ITabItem tab);

        /// <summary>
        /// Cancellation and parameter errors are handled inside
        /// WriteParametersWithoutBlockTransfer. Any other exception is logged here and shown as a
        /// generic error.
        /// </summary>
        public virtual async Task WriteAll()
        {
            try
            {
                await WriteParametersWithoutBlockTransfer();
            }
            catch (Exception e)
            {
                Logger.Error(e, "Exception during WriteAll");
                _notificationService.NotifyError("Error writing changes",
                    "There was an unexpected error while writing all changes");
            }
        }

        /// <summary>
        /// Needs Changes to be attached.
        /// </summary>
        public void UndoAll()
        {
            // The loop runs over a copy so that Undo can change Changes without breaking the
            // enumeration.
            foreach (var changedParam in Changes.ToList())
            {
                changedParam.Undo();
            }
        }

        protected override ISensorVariable[] GetReadableVariables()
        {
            // Depends on UpdateCurrentItem having stored an IO-Link sensor first.
            return _ioLinkSensor.IoddExt.Variables.Where(x => x.IsReadable).ToArray();
        }

        protected override List<ISensorVariable> GetVariableList()
        {
            return _ioLinkSensor.IoddExt.Variables.ToList();
        }

        protected async Task WriteParametersWithoutBlockTransfer()
        {
            // The copy is kept for the fault message, which describes these entries even after
            // written ones leave Changes. With 3 pending changes the progress total is 3.
            var changedParameters = Changes.ToArray();
            var progress = new IncrementalCountProgress(Changes.Count);

            var cancellationTokenSource = new CancellationTokenSource();
            var cancellationToken = cancellationTokenSource.Token;

            // If the token is cancelled before the task starts, the task ends as canceled without
            // writing anything.
            var task = Task.Run(() => WriteAllInternal(progress, cancellationToken), cancellationToken);
            // The notification gets the task before it is awaited, so it follows the task to
            // completion, fault or cancellation.
            ShowWriteAllWithoutBlockTransferNotification(task, progress, changedParameters);

            try
            {
                // The trigger ties the cancellation source to _sensor for as long as the write is
                // awaited, and it is disposed once the write ends.
                using (new CancelOnSensorDisposingTrigger(cancellationTokenSource, _sensor))
                {
                    await task;
                }
            }
            catch (OperationCanceledException)
            {
                // Operation aborted, notification shows this already.
            }
            catch (ParameterOperationErrorsException)
            {
                // Errors are handled in notification callbacks.
            }
        }

        protected virtual void Changes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            NotifyOfPropertyChange("Count");
            NotifyOfPropertyChange(nameof(CanUndoAll));
            NotifyOfPropertyChange(nameof(CanWriteAll));
        }

        private void WriteAllInternal(IncrementalCountProgress progress, CancellationToken cancellationToken)
        {
            foreach (var changedParameter in Changes.ToArray())
            {
                // Cancellation is checked only between parameters, so a write that has started
                // always finishes.
                cancellationToken.ThrowIfCancellationRequested();

                changedParameter.Write();
                progress.Increment();
            }

            // Entries still in Changes after the loop count as failed writes. Throwing here faults
            // the task, which switches the notification to its error text.
            if (Changes.Any())
            {
                throw new ParameterOperationErrorsException("Not all changes were written successfully");
            }
        }

        private void ShowWriteAllWithoutBlockTransferNotification(Task task, IncrementalCountProgress progress, ItemContext[] changes)
        {
            var taskOptions = new TaskOptions(
                text: "Writing parameters...",
                details: "All changed parameters are being written to the device.",
                progress);

            // A total of 1 gives "1 changed parameter has been written successfully". A total of 3
            // gives "3 changed parameters have been…".
            var plural = progress.Total != 1;
            var s = plural ? "s" : string.Empty;
            var verb = plural ? "have" : "has";

            taskOptions.AddCompletionInfo(
                "Finished writing parameters",
                $"{progress.Total} changed parameter{s} {verb} been written successfully.",
                null,
                NotificationType.Success);

            // The lambdas run only when the task faults, so the error text shows the state of the
            // copied entries at that moment.
            taskOptions.AddFaultedInfo(
                () => "Error writing parameters",
                () => new ItemContextErrorStateInfo(changes).ToString(),
                null,
                NotificationType.Error);

            // The cancel message names a device disconnect. The only source of cancellation here
            // is the sensor-disposing trigger.
            taskOptions.AddCanceledInfo(
                "Write parameters canceled",
                "The write operation has been canceled due to a device disconnect.",
                null,
                NotificationType.Error);

            _notificationService.Notify(task, taskOptions, new DisplayOptions(DisplayDuration.For30Seconds));
        }
    }
}
