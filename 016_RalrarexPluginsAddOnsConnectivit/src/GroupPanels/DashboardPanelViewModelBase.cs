/*
 * Base class for the dashboard panels. It holds the dashboard manager, the window manager, and a
 * repository and dashboard pair kept in step by property-change handlers. NotifyOfDeviceChange
 * looks up the repository for a sensor. Once Initialize has wired the PropertyChangedDistributor,
 * that change copies the repository's current dashboard into CurrentDashboard, which is then
 * written back to the repository. Before Initialize runs, no handlers fire, so Initialize must
 * come first.
 */
using System;
using Ralrarex.Common.Devices;
using Ralrarex.Common.EventHandling;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.GroupPanels
{
    public abstract class DashboardPanelViewModelBase : Screen, IDisposable
    {
        IDashboardViewModel _currentDashboard;
        IDashboardRepository _currentRepository;

        protected DashboardPanelViewModelBase(IDashboardManager dashboardManager, IWindowManager windowManager = null)
        {
            DashboardManager = dashboardManager;
            WindowManager = windowManager;
        }

        protected PropertyChangedDistributor PropertyChangedDistributor { get; private set; }

        protected IDashboardManager DashboardManager { get; }

        protected IWindowManager WindowManager { get; }

        public IDashboardViewModel CurrentDashboard
        {
            get => _currentDashboard;
            // Set raises the notification only when the value actually changes, so assigning the
            // same dashboard runs no handler.
            set => Set(ref _currentDashboard, value);
        }

        protected IDashboardRepository CurrentRepository
        {
            get => _currentRepository;
            set => Set(ref _currentRepository, value);
        }

        public virtual void Dispose()
        {
            // The null check covers panels disposed before Initialize created the distributor.
            PropertyChangedDistributor?.Dispose();
        }

        public void NotifyOfDeviceChange(ISensor sensor)
        {
            CurrentRepository = DashboardManager.GetRepositoryFor(sensor);
        }

        public virtual void Initialize()
        {
            PropertyChangedDistributor = new PropertyChangedDistributor(this);
            PropertyChangedDistributor.Add(nameof(CurrentDashboard), OnCurrentDashboardChanged);
            PropertyChangedDistributor.Add(nameof(CurrentRepository), OnCurrentRepositoryChanged);
        }

        protected virtual void OnCurrentRepositoryChanged()
        {
            // A null repository clears CurrentDashboard; the dashboard handler then returns early.
            CurrentDashboard = CurrentRepository?.CurrentDashboard;
        }

        protected virtual void OnCurrentDashboardChanged()
        {
            if (CurrentDashboard == null)
            {
                return;
            }

            // When this runs as a result of OnCurrentRepositoryChanged, it hands the repository
            // back its own current dashboard.
            CurrentRepository.CurrentDashboard = CurrentDashboard;
        }
    }
}
