/*
 * Panel view model for choosing among the repository's dashboards, marking the chosen one as
 * default, and creating new ones from templates. Dashboards exposes the repository's own
 * collection. When the repository changes, that property is re-announced before the base class
 * copies the repository's current dashboard. Selecting a dashboard mirrors its IsDefault flag into
 * the panel, and changing IsDefault pushes the flag back to the repository.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.GroupPanels.Dialogs;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Layout;
using Ralrarex.Visuals.Dialogs;
using Caliburn.Micro;
using static Ralrarex.Common.Utils.WindowManagerExtensions;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.GroupPanels
{
    public sealed class DashboardSelectionPanelViewModel : DashboardPanelViewModelBase
    {
        bool _isDefault;

        public DashboardSelectionPanelViewModel(IDashboardManager dashboardManager, IWindowManager windowManager) : base(dashboardManager, windowManager)
        {
        }

        public ObservableCollection<IDashboardViewModel> Dashboards => CurrentRepository?.Dashboards;
        
        public bool IsDefault
        {
            get => _isDefault;
            set => Set(ref _isDefault, value);
        }
        
        public override void Initialize()
        {
            base.Initialize();
            PropertyChangedDistributor.Add(nameof(IsDefault), OnIsDefaultChanged);
        }

        public async Task AddNewDashboard()
        {
            // Without a repository, the dialog still opens, with an empty template list.
            var selectionVm = new NewDashboardSelectionViewModel("Please choose a template for the new dashboard:", CurrentRepository?.DashboardTemplates ?? new List<DashboardData>());
            var dialogVm = new DialogViewModel("Add new dashboard", selectionVm,
                                               DialogSize.Medium, DefaultButtons.OkAndCancel);
            await WindowManager.ShowSelfClosingDialogAsync(this, dialogVm);
            // The result is read from the dialog view model once it closes; anything but true
            // abandons the add.
            if (dialogVm.Result != true)
            {
                return;
            }

            // The clone, not the template, is renamed and added. A null selection adds nothing.
            if (selectionVm.SelectedItem?.Clone() is DashboardData dashboard)
            {
                dashboard.Name = selectionVm.NewDashboardName;
                CurrentRepository?.AddNewDashboard(dashboard);
            }

            selectionVm.Dispose();
        }

        protected override void OnCurrentRepositoryChanged()
        {
            // Raised first so the view rebinds to the new collection before the current dashboard
            // changes.
            NotifyOfPropertyChange(nameof(Dashboards));
            base.OnCurrentRepositoryChanged();
        }

        protected override void OnCurrentDashboardChanged()
        {
            base.OnCurrentDashboardChanged();
            if (CurrentDashboard != null)
            {
                // When this changes the value, it also runs OnIsDefaultChanged, which writes the
                // same flag back to the repository.
                IsDefault = CurrentDashboard.IsDefault;
            }
        }
        
        void OnIsDefaultChanged()
        {
            // Runs for changes coming from the view and from OnCurrentDashboardChanged alike.
            CurrentRepository.SetCurrentDashboardDefault(IsDefault);
        }
    }
}
