/*
 * Dialog content offering three fixed setup slots with indexes 1 to 3 and no settings, the first
 * preselected; SaveSetup reads the chosen slot once the dialog closes.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Visuals.Dialogs;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters.ParameterSection {
    public class ParameterSetupSelectionViewModel : Screen, IDialogContent {
        private VisualParameterSetup _selectedItem;

        public IList<VisualParameterSetup> ParameterSetups { get; private set; } = new List<VisualParameterSetup>();

        public ParameterSetupSelectionViewModel() {
            ParameterSetups.Add(new VisualParameterSetup(1, null));
            ParameterSetups.Add(new VisualParameterSetup(2, null));
            ParameterSetups.Add(new VisualParameterSetup(3, null));
            SelectedItem = ParameterSetups.First();
        }

        public VisualParameterSetup SelectedItem {
            get => _selectedItem;
            set {
                if (_selectedItem != value) {
                    _selectedItem = value;
                    NotifyOfPropertyChange(nameof(SelectedItem));
                }
            }
        }

        /// <summary>
        /// Only the list is dropped; SelectedItem keeps its value, which the caller still reads
        /// after the dialog closes.
        /// </summary>
        public void OnDeactivate() {
            ParameterSetups.Clear();
            ParameterSetups = null;
        }
    }
}
