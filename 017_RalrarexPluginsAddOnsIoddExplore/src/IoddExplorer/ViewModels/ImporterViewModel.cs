/*
 * Backs an import dialog that lists IODDs and lets the user pick which ones to import. Each
 * incoming IoddInfo is looked up in the manager by vendor and device ID. It is importable only if
 * no IODD with that pair exists or the existing one reports it should be replaced. The select-all
 * command sets the importable items and then flips SelectAllMode. It and the per-item command both
 * end by recomputing whether Import is enabled and whether all importable items are selected. The
 * constructor runs the item command once so the button and AllSelected match the initial list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Ralrarex.Common.Communication.Commands;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Dialogs;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.IoddExplorer.ViewModels
{
    public class ImporterViewModel : Screen, IHaveOwnDialogButtons
    {
        private readonly DialogButtonDefinition _importButton;
        private readonly IIoddManager _ioddManager;
        private bool _allSelected;
        private bool _selectAllMode;

        public ObservableCollection<ImporterItemViewModel> IoddItems { get; } = new ObservableCollection<ImporterItemViewModel>();


        public List<DialogButtonDefinition> DialogButtonDefinitions { get; } = new List<DialogButtonDefinition>();

        public ImporterViewModel(IEnumerable<IoddInfo> ioddSources, IIoddManager ioddManager)
        {
            _ioddManager = ioddManager;
            // True means the next select-all click selects; each click flips it.
            SelectAllMode = true;

            // The button starts disabled; only OnItemSelectedCommand changes IsEnabled.
            _importButton = new DialogButtonDefinition("Import", null, true, null, false) {IsEnabled = false};
            DialogButtonDefinitions.Add(_importButton);

            // Items must exist and both commands must be created before OnItemSelectedCommand is
            // executed below, or the call would hit a null command.
            InitializeIoddItems(ioddSources);
            InitializeOnSelectAllCommand();
            InitializeOnItemSelectedCommand();

            OnItemSelectedCommand.Execute(null);
        }

        public ICommand OnSelectAllCommand { get; private set; }
        public ICommand OnItemSelectedCommand { get; private set; }

        public bool SelectAllMode
        {
            get => _selectAllMode;
            set
            {
                _selectAllMode = value;
                NotifyOfPropertyChange(() => SelectAllMode);
            }
        }

        public bool AllSelected
        {
            get => _allSelected;
            set
            {
                _allSelected = value;
                NotifyOfPropertyChange(() => AllSelected);
            }
        }

        private void InitializeIoddItems(IEnumerable<IoddInfo> ioddInfos)
        {
            foreach (var ioddInfo in ioddInfos)
            {
                var existingIodd = _ioddManager.FindIodd(ioddInfo.VendorId, ioddInfo.DeviceId);
                // For example, a vendor/device pair that is not in the manager is importable,
                // while an existing one is importable only if ShouldBeReplacedWith returns true.
                var canBeImported = existingIodd == null || existingIodd.ShouldBeReplacedWith(ioddInfo);

                IoddItems.Add(new ImporterItemViewModel(ioddInfo, canBeImported));
            }
        }

        private void InitializeOnSelectAllCommand()
        {
            OnSelectAllCommand = new DelegateCommand(() =>
            {
                foreach (var item in IoddItems)
                {
                    // Items that cannot be imported are never touched by select all.
                    if (item.CanBeImported)
                    {
                        item.IsSelected = SelectAllMode;
                    }
                }

                // The mode flips whatever the current selection is, so after a manual change the
                // next click may still deselect.
                SelectAllMode = !SelectAllMode;
                OnItemSelectedCommand.Execute(null);
            });
        }

        private void InitializeOnItemSelectedCommand()
        {
            OnItemSelectedCommand = new DelegateCommand(() =>
            {
                foreach (var item in IoddItems)
                {
                    item.IsSelected = item.IsSelected;
                }

                // Import needs at least one item that is both importable and selected.
                _importButton.IsEnabled = IoddItems.Any(item => item.CanBeImported && item.IsSelected);

                // With no importable items, AllSelected is false rather than vacuously true.
                if (IoddItems.FirstOrDefault(c => c.CanBeImported) != null)
                {
                    // True only when no importable item is left unselected.
                    AllSelected = IoddItems.FirstOrDefault(c => c.CanBeImported && !c.IsSelected) == null;
                }
                else
                {
                    AllSelected = false;
                }
            });
        }
    }
}
