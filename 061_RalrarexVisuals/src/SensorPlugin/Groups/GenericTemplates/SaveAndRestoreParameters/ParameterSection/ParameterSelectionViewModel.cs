/*
 * Holds the options of a selection dialog and tracks which enabled option is chosen together with
 * its position. The constructor copies the options and preselects the first enabled one. Selection
 * accepts only items that are in the list, and TrySelectItem refuses out-of-range or disabled
 * indexes.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Visuals.Dialogs;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters.ParameterSection {
    public class ParameterSelection {
        public string DisplayText { get; }
        public bool AllParameters { get; }
        public bool IsEnabled { get; }

        public ParameterSelection(string displayText, bool allParameters, bool isEnabled = true) {
            DisplayText = displayText;
            AllParameters = allParameters;
            IsEnabled = isEnabled;
        }
    }

    public class ParameterSelectionViewModel : Screen, IDialogContent {
        private ParameterSelection _selectedItem;
        public string HeaderText { get; }
        public IList<ParameterSelection> ParameterSetups { get; }

        public ParameterSelection SelectedItem {
            get => _selectedItem;
            set {
                // Items not in the list, and the current item, are ignored, so SelectedItemIndex
                // always matches SelectedItem's position.
                if (_selectedItem != value && ParameterSetups.Contains(value)) {
                    _selectedItem = value;
                    SelectedItemIndex = ParameterSetups.IndexOf(value);
                    NotifyOfPropertyChange(nameof(SelectedItem));
                }
            }
        }

        public int SelectedItemIndex { get; private set; }

        public ParameterSelectionViewModel(string headerText, IEnumerable<ParameterSelection> parameterSelections) {
            HeaderText = headerText;
            ParameterSetups = parameterSelections.ToList();
            // If no option is enabled this passes null, which the setter ignores, leaving
            // SelectedItem null and SelectedItemIndex 0.
            SelectedItem = ParameterSetups.FirstOrDefault(i => i.IsEnabled);
        }

        /// <summary>
        /// Empties the list on close; later selections then fail the Contains check and change
        /// nothing.
        /// </summary>
        public void OnDeactivate() {
            ParameterSetups.Clear();
        }

        public bool TrySelectItem(int index) {
            if (index >= 0 && index < ParameterSetups.Count && ParameterSetups[index].IsEnabled) {
                SelectedItem = ParameterSetups[index];
                return true;
            }

            return false;
        }
    }
}
