/*
 * Tracks the parameters edited in a J1939 device table and writes them all to the device in one
 * background run. Attach links to a change tracker's ChangedParameters collection, and
 * UpdateCurrentItem records the current device. These should both happen before WriteAll runs,
 * because the write path reads Changes and _sensor directly. WriteParameters takes a snapshot of
 * the pending items and starts WriteAllInternal on the thread pool. The task goes to the
 * notification service, which shows progress and the final outcome, while a trigger tied to the
 * sensor can cancel the run.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.J1939.Device.Interfaces;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.J1939;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ChangeTracking;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Common.Devices.DeviceMenu;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.J1939 {
    /// <summary>
    /// Visible only on table tabs and tied only to J1939 table documents; the device it writes to
    /// comes from UpdateCurrentItem.
    /// </summary>
    public class J1939ParameterSyncViewModel : ParameterSyncViewModelBase, IDependOnSelectedTab {
        private static readonly ILogger Logger = Logger<J1939ParameterSyncViewModel>.Create();

        private IJ1939Device _j1939Device;

        public J1939ParameterSyncViewModel(INotificationService notificationService) : base(notificationService) { }

        public ObservableCollection<ItemContext> Changes { get; private set; }

        public override int SortingIndex => 1;

        /// <summary>
        /// False both when no tracker is attached (Changes is null) and when nothing is pending;
        /// Changes_CollectionChanged re-raises it whenever the collection changes.
        /// </summary>
        public bool CanWriteAll => Changes != null && Changes.Any();

        public void SetTab(ITabItem tab) {
            // Only a tab that implements IHaveMenuTreeType with MenuTreeType.Table shows the
            // group; any other tab, including one without that interface, hides it.
            IsVisible = tab is IHaveMenuTreeType {MenuTreeType: MenuTreeType.Table};
        }

        /// <summary>
        /// Only the document type is checked, so any item in a J1939 table document qualifies.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) {
            return (doc is J1939TableViewModel);
        }

        /// <summary>
        /// A tracker without a ChangeTracker returns early and leaves the current Changes and its
        /// subscription untouched.
        /// </summary>
        public override void Attach(IHaveChangeTracker instance) {
            if (instance.ChangeTracker == null) {
                return;
            }

            Changes = instance.ChangeTracker.ChangedParameters;

            if (Changes != null) {
                Changes.CollectionChanged += Changes_CollectionChanged;
            }

            NotifyOfPropertyChange(nameof(Changes));
        }

        /// <summary>
        /// Unsubscribes before clearing the reference, so the old collection no longer raises
        /// property changes on this view model.
        /// </summary>
        public override void Detach(IHaveChangeTracker instance) {
            if (Changes != null) {
                Changes.CollectionChanged -= Changes_CollectionChanged;
            }

            Changes = null;
            NotifyOfPropertyChange(nameof(Changes));
        }

        public async Task WriteAll() {
            try {
                await WriteParameters();
            }
            catch (Exception e) {
                Logger.Error(e, "Exception during WriteAll");
                _notificationService.NotifyError("Error writing changes", "There was an unexpected error while writing all changes");
            }
        }

        /// <summary>
        /// A null item or a non-J1939 model keeps the previously stored device, so later reads
        /// still use it.
        /// </summary>
        public override void UpdateCurrentItem(IItemModelContainer item) {
            base.UpdateCurrentItem(item);

            if (!(item?.ItemModel is IJ1939Device sensor)) {
                return;
            }


            _sensor = sensor;
            _j1939Device = sensor;
        }

        protected override ISensorVariable[] GetReadableVariables() {
            return _j1939Device.Variables.Where(variable => variable.IsReadable).ToArray();
        }

        protected override List<ISensorVariable> GetVariableList() {
            return _j1939Device.Variables.ToList();
        }

        /// <summary>
        /// The progress total is the pending count at start. For 3 pending items the completion
        /// text reads "3 changed parameters have been written successfully."
        /// </summary>
        private async Task WriteParameters() {
            var itemsToWrite = Changes.ToArray();
            var progress = new IncrementalCountProgress(Changes.Count);

            var cancellationTokenSource = new CancellationTokenSource();
            var cancellationToken = cancellationTokenSource.Token;

            // Passing the token to Task.Run means a cancel before the task starts keeps
            // WriteAllInternal from running at all.
            var task = Task.Run(() => {
                WriteAllInternal(progress, cancellationToken);
            }, cancellationToken);

            // The notification is registered before the await so it tracks the task while it runs.
            // It is also built from the same snapshot that its fault message lists.
            ShowWriteAllNotification(task, progress, itemsToWrite);

            try {
                // The using declaration keeps the trigger alive only for the duration of the await
                // inside this try block.
                using var cancellationTrigger = new CancelOnSensorDisposingTrigger(cancellationTokenSource, _sensor);
                await task;
            }
            catch (OperationCanceledException) {
            }
            catch (ParameterOperationErrorsException) {
            }
        }

        /// <summary>
        /// Iterates over a copy because Changes can change while items are written. The token is
        /// checked before each item, so an item already being written finishes.
        /// </summary>
        private void WriteAllInternal(IncrementalCountProgress progress, CancellationToken cancellationToken) {
            foreach (var item in Changes.ToArray()) {
                cancellationToken.ThrowIfCancellationRequested();
                item.Write();
                progress.Increment();
            }

            // Any entry still in Changes after the loop counts as not written and faults the task.
            if (Changes.Any()) {
                throw new ParameterOperationErrorsException("Not all changes were written successfully");
            }
        }

        private void ShowWriteAllNotification(Task task, IncrementalCountProgress progress, ItemContext[] changes) {
            var taskOptions = new TaskOptions("Writing parameters...", "All changed parameters are being written to the device.", progress);
            // Picks singular or plural wording from progress.Total: 1 gives "parameter has", any
            // other count gives "parameters have".
            var hasAndHave = progress.Total == 1 ? "has" : "have";
            var name = progress.Total == 1 ? string.Empty : "s";
            taskOptions.AddCompletionInfo("Finished writing parameters", $"{progress.Total} changed parameter{name} {hasAndHave} been written successfully.");

            taskOptions.AddFaultedInfo(() => "Error writing parameters", () => new ItemContextErrorStateInfo(changes).ToString(), null, NotificationType.Error);

            taskOptions.AddCanceledInfo("Write parameters canceled", "The write operation has been canceled due to a device disconnect.");

            _notificationService.Notify(task, taskOptions, new DisplayOptions(DisplayDuration.For30Seconds));
        }

        /// <summary>
        /// Raises "Count" as well as CanWriteAll so bindings on the collection size refresh
        /// together with the button state.
        /// </summary>
        private void Changes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            NotifyOfPropertyChange("Count");
            NotifyOfPropertyChange(nameof(CanWriteAll));
        }
    }
}
