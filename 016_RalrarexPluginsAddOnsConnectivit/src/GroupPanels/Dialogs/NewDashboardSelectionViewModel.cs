/*
 * Dialog content for picking a dashboard template and naming the new dashboard. The templates are
 * copied into a list when it is built, and the first one is preselected. Selecting a template
 * resets the name box and NewDashboardName to that template's name and records its index. A
 * confirmed edit in the name box overrides NewDashboardName, which the caller reads after the
 * dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Layout;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Visuals.Utils;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.GroupPanels.Dialogs
{
    public class NewDashboardSelectionViewModel : Screen, IDialogContent, IDisposable
    {
        DashboardData _selectedItem;
        EditBoxViewModel _nameVm;

        public NewDashboardSelectionViewModel(string headerText, IEnumerable<DashboardData> parameterSelections)
        {
            HeaderText = headerText;
            // ToList makes a separate list, so Clear in OnDeactivate does not empty the caller's
            // sequence.
            DashboardTemplates = parameterSelections.ToList();
            NameVm = new EditBoxViewModel
            {
                InputConfirmationCallback = SaveName,
                InputValidator = new StringNotEmptyInputValidator()
            };

            SelectedItem = DashboardTemplates.FirstOrDefault();
        }

        public string HeaderText { get; }
        
        public string NewDashboardName { get; private set; }

        public IList<DashboardData> DashboardTemplates { get; }

        public EditBoxViewModel NameVm
        {
            get => _nameVm;
            private set => Set(ref _nameVm, value);
        }

        public DashboardData SelectedItem
        {
            get => _selectedItem;
            set
            {
                // Values not in the list, including null, are ignored. With no templates,
                // SelectedItem stays null and SelectedItemIndex stays 0.
                if (_selectedItem == value || !DashboardTemplates.Contains(value))
                {
                    return;
                }

                _selectedItem = value;
                NameVm.SetText(_selectedItem.Name, false);
                NewDashboardName = _selectedItem.Name;
                SelectedItemIndex = DashboardTemplates.IndexOf(value);
                NotifyOfPropertyChange(nameof(SelectedItem));
            }
        }

        public int SelectedItemIndex { get; private set; }
        
        public void OnDeactivate()
        {
            DashboardTemplates.Clear();
        }

        public void Dispose()
        {
            NameVm.Dispose();
            // Set through the property so anything bound to NameVm is told it is gone.
            NameVm = null;
        }

        void SaveName(string name)
        {
            NewDashboardName = name;
        }
    }
}
