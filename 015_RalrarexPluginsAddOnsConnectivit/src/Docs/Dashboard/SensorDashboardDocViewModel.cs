/*
 * Presents the dashboard manager's current dashboard as a document, forwarding zoom and lock
 * commands to it and relaying its zoom requests and lock changes. Every dashboard switch runs
 * through one handler, whether the manager announces it or a sensor is selected. That handler
 * replaces the dashboard and moves activation to it while the document is active. It then reports
 * the zoom factor, pushes the lock state to the attached lockable members and takes the
 * dashboard's display name. The attached set is guarded by a lock and kept in step with the
 * current dashboard's locked state.
 */
namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Dashboard
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using Ralrarex.Common.Devices;
    using Ralrarex.Common.Interfaces;
    using Ralrarex.Common.PluginInterfaces;
    using Ralrarex.Common.PluginInterfaces.AddOn;
    using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Events;
    using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
    using Ralrarex.Plugins.AddOns.Connectivity.Pages;
    using Ralrarex.Visuals.UserControls.ViewModels;
    using Ralrarex.Visuals.Utils;
    using Caliburn.Micro;
    using MoreLinq;
    using Nito.AsyncEx;

    public sealed class SensorDashboardDocViewModel : DocViewModelBase, IZoomable, INeedBusyIndicator, ILockable,
        IGroupAware<ILockable>
    {
        private IDashboardViewModel _dashboard;
        /// <summary>
        /// Lockables attached through IGroupAware; each one is locked or unlocked to match the
        /// current dashboard.
        /// </summary>
        private readonly HashSet<ILockable> _lockableGroups = new();

        public SensorDashboardDocViewModel(IDashboardManager dashboardManager)
        {
            DisplayName = "Dashboard";
            DashboardManager = dashboardManager;

            DashboardManager.CurrentDashboardChanged += DashboardManager_CurrentDashboardChanged;
        }

        public event EventHandler<ZoomRequestedEventArgs> ZoomRequested;

        public event EventHandler IsLockedChanged;

        private IDashboardManager DashboardManager { get; }

        public IDashboardViewModel Dashboard
        {
            get => _dashboard;
            private set
            {
                // Handlers move with the dashboard, so events from a replaced dashboard no longer
                // reach this document.
                if (_dashboard != null)
                {
                    _dashboard.ZoomRequested -= DashboardZoomRequested;
                    _dashboard.IsLockedChanged -= DashboardIsLockedChanged;
                }

                Set(ref _dashboard, value);

                if (_dashboard != null)
                {
                    _dashboard.ZoomRequested += DashboardZoomRequested;
                    _dashboard.IsLockedChanged += DashboardIsLockedChanged;
                }
            }
        }

        public bool IsZoomActive => true;

        /// <inheritdoc/>
        public double ZoomFactor => Dashboard?.ZoomFactor ?? 1;

        /// <summary>
        /// Without a dashboard the document reports itself as unlocked.
        /// </summary>
        public bool IsLocked => Dashboard?.IsLocked ?? false;

        public string LockExplanation =>
            IsLocked
                ? "Click to unlock the current dashboard.\r\nThis enables editing of the dashboard\r\nlayout and tile configuration."
                : "Click to lock the current dashboard.\r\nThis disables any editing of the dash-\r\nboard layout and tile configuration.";

        public void Attach(ILockable instance)
        {
            lock (_lockableGroups)
            {
                // The new member takes the current state before it joins the set, so it matches
                // the dashboard from the moment it is in the set.
                ApplyContentLockedState(instance);
                _lockableGroups.Add(instance);
            }
        }

        public void Detach(ILockable instance)
        {
            lock (_lockableGroups)
            {
                _lockableGroups.Remove(instance);
                // A detached member is left unlocked, whatever the dashboard's state.
                instance.Unlock();
            }
        }

        public void Lock()
        {
            Dashboard?.Lock();
        }

        public void Unlock()
        {
            Dashboard?.Unlock();
        }

        public void SetZoom(double zoomFactor)
        {
            Dashboard?.SetZoom(zoomFactor);
        }

        public void ResetZoom()
        {
            Dashboard?.ResetZoom();
        }

        public void FitToScreen(double? minZoomFactor = null, double? maxZoomFactor = null)
        {
            Dashboard?.FitToScreen(minZoomFactor, maxZoomFactor);
        }

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is SensorDashboardPage;
        }

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);

            // Selecting a sensor loads that sensor's repository and replays its current dashboard
            // through the same handler that manager events use.
            if (item?.ItemModel is ISensor selectedSensor)
            {
                var repository = DashboardManager.GetRepositoryFor(selectedSensor);
                DashboardManager_CurrentDashboardChanged(this,
                    new NotifySelectedDashboardChangedEvent(repository.CurrentDashboard));
            }
        }

        protected override async Task OnActivateAsync(CancellationToken cancellationToken)
        {
            // Activation runs the base first and then the dashboard, while deactivation below runs
            // in the reverse order.
            await base.OnActivateAsync(cancellationToken);
            await (Dashboard?.ActivateAsync(cancellationToken) ?? Task.CompletedTask);
        }

        protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            await (Dashboard?.DeactivateAsync(close, cancellationToken) ?? Task.CompletedTask);
            await base.OnDeactivateAsync(close, cancellationToken);
        }

        private void DashboardManager_CurrentDashboardChanged(object sender, NotifySelectedDashboardChangedEvent e)
        {
            ChangeDashboard(e);
            NotifyAboutZoomFactor();
            HandleIsLockedChanged();
            // The display name only changes when the new dashboard is a screen; otherwise the
            // previous name stays.
            if (Dashboard is IScreen dashboardScreen)
            {
                DisplayName = dashboardScreen.DisplayName;
            }
        }

        private void ChangeDashboard(NotifySelectedDashboardChangedEvent e)
        {
            var previous = Dashboard;
            Dashboard = e.Dashboard;

            // When inactive, only the reference is swapped; the dashboard is activated later
            // through OnActivateAsync.
            if (!IsActive)
            {
                return;
            }

            // We are active, we have to deactivate the previous dashboard and activate the new one.
            AsyncContext.Run(async () =>
            {
                // AsyncContext.Run blocks the calling thread until both steps finish; previous was
                // captured before the swap, so the old dashboard can still be deactivated.
                await (previous?.DeactivateAsync(false) ?? Task.CompletedTask);
                await (Dashboard?.ActivateAsync(CancellationToken.None) ?? Task.CompletedTask);
            });
        }

        private void NotifyAboutZoomFactor()
        {
            // Without a dashboard the default zoom factor is reported.
            ZoomRequested?.Invoke(this, new ZoomRequestedEventArgs(ZoomFactor));
        }

        private void DashboardZoomRequested(object sender, ZoomRequestedEventArgs e)
        {
            // The dashboard's own sender is passed on rather than this document.
            ZoomRequested?.Invoke(sender, e);
        }

        private void DashboardIsLockedChanged(object sender, EventArgs e)
        {
            HandleIsLockedChanged();
        }

        private void HandleIsLockedChanged()
        {
            lock (_lockableGroups)
            {
                // Every attached member is set to the current state, and the event is raised only
                // after the lock is released.
                _lockableGroups.ForEach(ApplyContentLockedState);
            }

            IsLockedChanged?.Invoke(this, EventArgs.Empty);
        }

        private void ApplyContentLockedState(ILockable instance)
        {
            // A missing dashboard counts as unlocked, so members are unlocked.
            if (Dashboard?.IsLocked ?? false)
            {
                instance.Lock();
            }
            else
            {
                instance.Unlock();
            }
        }
    }
}
