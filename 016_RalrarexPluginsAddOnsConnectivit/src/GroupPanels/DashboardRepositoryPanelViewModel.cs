/*
 * Panel view model for editing the selected dashboard: renaming it, adding a tile, resetting it to
 * the repository's default data and deleting it. It implements ILockable. While locked, each
 * action returns at once, the Can properties report false and the name box cannot enter edit mode.
 * Reset and delete ask a yes/no question first and act only on an explicit yes. The name box shows
 * CurrentDashboard's display name, and confirmed input is written back to it.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Layout;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Visuals.Utils;
using Caliburn.Micro;
using static Ralrarex.Common.Utils.WindowManagerExtensions;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.GroupPanels
{
    public sealed class DashboardRepositoryPanelViewModel : DashboardPanelViewModelBase, ILockable
    {
        public DashboardRepositoryPanelViewModel(IDashboardManager dashboardManager,
                                                 IWindowManager windowManager) :
            base(dashboardManager, windowManager)
        {
            DashboardNameEditVm = new EditBoxViewModel
            {
                InputConfirmationCallback = DashboardNameChanged,
                InputValidator = new StringNotEmptyInputValidator()
            };
        }

        public EditBoxViewModel DashboardNameEditVm { get; set; }

        /// <summary>
        /// These guard properties are computed, so UpdateIsLockedRelatedSettings must raise their
        /// change notifications when the lock state flips.
        /// </summary>
        public bool CanAddNewTile => !IsLocked;

        public bool CanResetToDefault => !IsLocked;

        public bool CanDeleteDashboard => !IsLocked;

        #region ILockable

        /// <inheritdoc/>
        public event EventHandler IsLockedChanged;

        /// <inheritdoc/>
        public bool IsLocked { get; private set; }

        /// <inheritdoc/>
        public string LockExplanation => string.Empty;

        /// <inheritdoc/>
        public void Lock()
        {
            // The event fires after the state, the name box mode and the guards are updated, so
            // handlers see the panel as a whole.
            IsLocked = true;
            UpdateIsLockedRelatedSettings();
            IsLockedChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <inheritdoc/>
        public void Unlock()
        {
            IsLocked = false;
            UpdateIsLockedRelatedSettings();
            IsLockedChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        public override void Dispose()
        {
            DashboardNameEditVm?.Dispose();
            base.Dispose();
        }

        public async Task AddNewTile()
        {
            // Checked here as well as through CanAddNewTile, so a direct call while locked does
            // nothing.
            if (CurrentDashboard == null || IsLocked)
            {
                return;
            }

            // When CanAddTile rejects the request, the user gets a notice and nothing is added.
            if (CurrentDashboard.CanAddTile(1, 1))
            {
                CurrentDashboard.AddNewTile();
            }
            else
            {
                var dialog = new DialogViewModel("Attention", "No space for new tile on Dashboard!");
                await WindowManager.ShowDialogAsync(dialog);
            }
        }

        public async Task ResetToDefault()
        {
            if (IsLocked)
            {
                return;
            }

            var result = await ShowMessageDialog("Attention", "Reset to Default?");
            // The result is a nullable bool; No or a dismissed dialog (null) both cancel. The
            // dashboard is checked after the prompt, so a selection cleared while the dialog was
            // open is still caught.
            if (result != true || CurrentDashboard == null)
            {
                return;
            }

            ResetCurrentDashboard();
        }

        public async Task DeleteDashboard()
        {
            if (IsLocked)
            {
                return;
            }

            var result = await ShowMessageDialog("Attention", "Delete Dashboard?");
            if (result != true)
            {
                return;
            }

            // Without a repository this is a no-op, even after the user confirmed.
            CurrentRepository?.DeleteDashboard(CurrentDashboard);
        }

        /// <summary>
        /// Replaces the base sync. This panel only mirrors the name and does not push the dashboard
        /// into the repository; a null CurrentDashboard shows an empty name.
        /// </summary>
        protected override void OnCurrentDashboardChanged()
        {
            DashboardNameEditVm.SetText(CurrentDashboard?.DisplayName ?? string.Empty, false);
        }

        void ResetCurrentDashboard()
        {
            var dashboard = (DashboardData)CurrentRepository.DefaultDashboardData.Clone();
            dashboard.Name = CurrentDashboard.DisplayName;
            CurrentDashboard.ResetToDefault(dashboard);
        }
        
        private void UpdateIsLockedRelatedSettings()
        {
            // Locked means the name can never be edited; unlocking restores toggle editing.
            DashboardNameEditVm.EditingMode = IsLocked ? EditBoxViewModel.EditingModes.Never : EditBoxViewModel.EditingModes.Toggle;
            NotifyOfPropertyChange(nameof(CanAddNewTile));
            NotifyOfPropertyChange(nameof(CanDeleteDashboard));
            NotifyOfPropertyChange(nameof(CanResetToDefault));
        }

        void DashboardNameChanged(string newName)
        {
            // Requires a current dashboard whenever a name is confirmed.
            CurrentDashboard.DisplayName = newName;
        }

        private Task<bool?> ShowMessageDialog(string header, string message)
        {
            var selectDeviceVm = new DialogViewModel(header, message, DialogSize.Small, DefaultButtons.YesAndNo);
            // Returns the dialog's nullable result; callers treat only true as confirmation.
            return WindowManager.ShowSelfClosingDialogAsync(this, selectDeviceVm);
        }
    }
}
