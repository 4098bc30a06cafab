/*
 * Presents one sensor's deferred parameter changes as a count text, visibility flags and commands
 * that write or revert them in the background. The pending list is read from the change handler on
 * each access. Whenever that collection changes or IsWorking flips, change notifications go out
 * for all the computed properties so bindings query them again. Writing shows a progress dialog
 * tied to the write task, reports success or failure through the notification service, and is
 * bracketed by started and finished events. If the handler is not a deferred one, the list counts
 * as empty.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Dialogs;
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace Ralrarex.Visuals.SensorPlugin.Docs.PendingChanges
{
    public class PendingChangesViewModel : Screen, IPendingChangesViewModel, INotifyPropertyChanged, IDisposable
    {
        private static readonly ILogger Logger = Ralrarex.Common.Logging.Logger<PendingChangesViewModel>.Create();
        private readonly IDeferredParameterValueChangeHandler _changeHandler;
        private readonly INotificationService _notificationService;
        private readonly ISensor _sensor;
        private readonly IWindowManager _windowManager;

        private bool _isWorking;

        /// <summary>
        /// When false, Text shows a fixed label without the count.
        /// </summary>
        public bool ShowPendingChangeCount { get; set; } = true;

        public PendingChangesViewModel(IWindowManager windowManager, INotificationService notificationService, IParameterValueChangeHandler changeHandler, ISensor sensor)
        {
            _notificationService = notificationService;
            _sensor = sensor;
            _windowManager = windowManager;
            // The as-cast yields null for a handler that does not defer changes; the null checks
            // below and in PendingChanges then treat it as having nothing pending.
            _changeHandler = changeHandler as IDeferredParameterValueChangeHandler;

            if (_changeHandler != null)
            {
                _changeHandler.CollectionChanged += PendingChangesOnCollectionChanged;
            }
        }

        public event EventHandler WritePendingChangesStarted;

        public event EventHandler WritePendingChangesFinished;

        public string Text => EvaluateText();

        public string AdditionalText { get; set; }

        /// <summary>
        /// True only while the handler reports at least one pending change.
        /// </summary>
        public bool IsVisible => PendingChanges.Any();

        public bool AdditionalTextVisible => PendingChanges.Any() && !string.IsNullOrEmpty(AdditionalText);

        public bool IsWorking
        {
            get => _isWorking;
            private set
            {
                // Set returns false when the value is unchanged, so dependent notifications are
                // raised only on a real transition.
                if (!Set(ref _isWorking, value))
                {
                    return;
                }

                // Both Can properties depend on IsWorking, so every computed property is announced
                // again.
                NotifyChangeForGetOnlyProperties();
            }
        }

        public bool CanWritePendingChanges => PendingChanges.Any() && !IsWorking;

        public bool CanRevertPendingChanges => PendingChanges.Any() && !IsWorking;

        /// <summary>
        /// Evaluated on each access, so every computed property reflects the handler's current
        /// list.
        /// </summary>
        private IEnumerable<ISensorVariable> PendingChanges => _changeHandler?.PendingChanges ?? Enumerable.Empty<ISensorVariable>();

        public void Dispose()
        {
            if (_changeHandler != null)
            {
                _changeHandler.CollectionChanged -= PendingChangesOnCollectionChanged;
            }
        }

        public async Task WritePendingChanges()
        {
            // With no deferred handler or an empty list, the method returns without raising any
            // event or touching IsWorking.
            if (_changeHandler == null || PendingChanges.None())
            {
                return;
            }

            WritePendingChangesStarted?.Invoke(this, EventArgs.Empty);
            IsWorking = true;
            var progress = new StringProgress();
            // The write runs on a thread-pool thread and reports progress text that the dialog
            // displays.
            var writeTask = Task.Run(() => _changeHandler.WritePendingChanges(progress));
            var viewModel = new TaskDialogViewModel("Writing pending changes", "This procedure may take a while.", progress, writeTask, false)
            {
                DisableClosingFromUi = true,
            };
            // The dialog call is not awaited; the dialog is given writeTask, and this method
            // awaits the same task below.
            _windowManager.ShowSelfClosingDialogAsync(_sensor, viewModel);

            try
            {
                await writeTask;
                _notificationService.NotifySuccess(
                    "Pending changes written",
                    "The pending changes have been written successfully.",
                    new DisplayOptions(DisplayDuration.For30Seconds), action: null);
            }
            catch (Exception e)
            {
                // Failures are logged and shown as a notification instead of being rethrown, so
                // awaiting this method does not surface the exception.
                Logger.Warning(e, $"Error during {nameof(WritePendingChanges)}");
                _notificationService.NotifyError(
                    "Error while writing pending changes",
                    "An error occurred while trying to write the pending changes.",
                    new DisplayOptions(DisplayDuration.For30Seconds), action: null);
            }
            finally
            {
                // Runs after success or failure and re-enables the commands before the finished
                // event is raised.
                IsWorking = false;
                WritePendingChangesFinished?.Invoke(this, EventArgs.Empty);
            }
        }

        public async Task RevertPendingChanges()
        {
            IsWorking = true;

            try
            {
                // Reverting runs on a thread-pool thread, and errors are only logged, with no user
                // notification.
                await Task.Run(() => _changeHandler.RevertPendingChanges());
            }
            catch (Exception e)
            {
                Logger.Warning(e, $"Error during {nameof(RevertPendingChanges)}");
            }
            finally
            {
                IsWorking = false;
            }
        }

        private string EvaluateText()
        {
            // The pending list is enumerated twice, once for the number and once to choose the
            // suffix through IfNotOne.
            return !ShowPendingChangeCount ? "Pending changes" : $"{PendingChanges.Count()} pending change{PendingChanges.Count().IfNotOne("s")}";
        }

        private void PendingChangesOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The event arguments are ignored, and any change to the list re-announces all derived
            // properties.
            NotifyChangeForGetOnlyProperties();
        }

        private void NotifyChangeForGetOnlyProperties()
        {
            NotifyOfPropertyChange(nameof(IsVisible));
            NotifyOfPropertyChange(nameof(AdditionalTextVisible));
            NotifyOfPropertyChange(nameof(CanWritePendingChanges));
            NotifyOfPropertyChange(nameof(CanRevertPendingChanges));
            NotifyOfPropertyChange(nameof(Text));
        }
    }
}
