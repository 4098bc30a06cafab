/*
 * Dashboard group for the current dashboard that also exposes its panel's lock state. Lock, Unlock
 * and IsLocked pass through to the panel, and its IsLockedChanged event is re-raised with this
 * group as sender. Dispose detaches that handler before disposing the panel.
 */
using System;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.GroupPanels;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Dashboard
{
    public sealed class DashboardRepositoryGroupViewModel : DashboardGroupViewModelBase, ILockable
    {
        public DashboardRepositoryGroupViewModel(IDashboardManager dashboardManager, IWindowManager windowManager)
            : base(dashboardManager)
        {
            Content = new DashboardRepositoryPanelViewModel(dashboardManager, windowManager);
            Content.IsLockedChanged += Content_IsLockedChanged;
        }

        public override string DisplayName => "Current Dashboard";
        public override int SortingIndex => 0;
        public event EventHandler IsLockedChanged;

        /// <summary>
        /// Gives typed access to the base Content; the as-cast yields null if base Content is a
        /// different panel type.
        /// </summary>
        public DashboardRepositoryPanelViewModel Content
        {
            get => base.Content as DashboardRepositoryPanelViewModel;
            private set => base.Content = value;
        }

        public bool IsLocked => Content.IsLocked;
        /// <summary>
        /// Always empty: no explanation is provided for the lock.
        /// </summary>
        public string LockExplanation => string.Empty;

        public void Lock() => Content.Lock();
        public void Unlock() => Content.Unlock();

        public override void Dispose()
        {
            Content.IsLockedChanged -= Content_IsLockedChanged;
            Content.Dispose();
            base.Dispose();
        }

        private void Content_IsLockedChanged(object sender, EventArgs e)
        {
            IsLockedChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
