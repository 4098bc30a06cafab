/*
 * Drives a tab that lists a device's process data entries, optionally split by condition values,
 * beside an overview table and an octet overview that share one selection. The constructor turns
 * every entry of every condition into a view model once, then filters that complete list down to
 * the selected condition whenever it changes. The condition changes through the radio selector or,
 * with a sensor, through value changes of the condition variable; both paths end in the
 * SelectedCondition setter, which writes to the device, undoes pending edits and rebuilds the
 * dependent views. Overview tables are cached per condition, while the octet overview is rebuilt
 * each time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Import.IoLink.Reference;
using Ralrarex.Common.Logging;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ChangeTracking;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Visuals.Utils.ProcessDataViewer;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels
{
    /// <summary>
    /// Parent is null and Expand and Collapse do nothing, so the tab acts as a root item whose
    /// children are the entries of all conditions.
    /// </summary>
    public class ProcessDataViewerTabItemViewModel : PropertyChangedBase, IDeviceTableTabViewModel, IItemViewModel
    {
        private static readonly Ralrarex.Common.Logging.ILogger Logger = Ralrarex.Common.Logging.Logger<ProcessDataViewerTabItemViewModel>.Create();
        private const string ConditionTextBase = "Condition variable:\n";
        private const string SizeTextBase = "Bit length:"; 
        private readonly IChangeTrackerManager _changeTrackerManager;
        private readonly IEnumerable<IDeviceTableContextItemProvider> _contextItemProviders;

        /// <summary>
        /// Holds one overview table per condition, so switching back to a condition reuses its
        /// table and that table's selection. Keys are matched by value through
        /// DictionaryContainsCondition, not through the dictionary's own comparer.
        /// </summary>
        private readonly Dictionary<Condition, IoddProcessDataViewerOverViewTableViewModel> _tableCacheDictionary =
            new Dictionary<Condition, IoddProcessDataViewerOverViewTableViewModel>();

        /// <summary>
        /// The same dictionary instance the constructor received, so conditions added by
        /// ExtendConditionDictByVariableStates also appear in the caller's dictionary.
        /// </summary>
        private readonly Dictionary<Condition, List<DataViewerEntryObject>> _processDataEntriesByConditionDict;
        private readonly IEnumerable<ISensorVariable> _processVariables;
        private readonly IEnumerable<DataItemBase> _variableList;

        private RangeObservableCollection<IItemViewModel> _childrenInternal;
        private bool _compactModeEnabled;
        /// <summary>
        /// Entries of all conditions, each tagged with its condition. The list is built once and
        /// never rebuilt, so the children and the per-condition filtering all draw from it.
        /// </summary>
        private List<DataViewerEntryViewModel> _completeListOfDataViewerEntryVms;
        private ISensorVariable _conditionVariable;

        private string _conditionVariableText;

        /// <summary>
        /// Bit length of the data item that matches the selected condition, or null when none
        /// matches. It is passed on to the octet overview.
        /// </summary>
        private int? _currentProcessDataSize;

        /// <summary>
        /// Entries of the selected condition only, or the complete list when there are no
        /// conditions. It is set to an empty list when the selector has no selection.
        /// </summary>
        private List<DataViewerEntryViewModel> _dataEntryViewModelList;
        private bool _isReadOnly;

        private string _name;
        private IoddProcessDataViewerOverViewTableViewModel _overViewTable;
        private ProcessDataOctetOverviewViewModel _processDataOctetOverViewViewModel;
        private string _processDataSize;
        private Condition _selectedCondition;
        private IItemViewModel _selectedItem;
        private RangeObservableCollection<IItemViewModel> _visibleChildrenInternal;

        /// <summary>
        /// The dictionary must hold at least one entry, because its first key decides HasConditions
        /// and becomes the initial condition; an empty dictionary makes First throw. Conditions are
        /// in use when that first key names a variable. The condition variable is resolved before
        /// the dictionary is extended, because the extension reads the allowed values from that
        /// variable's data item. Without a sensor no variable is resolved, so no keys are added and
        /// IsReadOnly stays false.
        /// </summary>
        public ProcessDataViewerTabItemViewModel(
            string title,
            IEnumerable<DataItemBase> variableList,
            Dictionary<Condition, List<DataViewerEntryObject>> processDataDictionary,
            IEnumerable<ISensorVariable> processVariables,
            ISensorVariable conditionVariable,
            IChangeTrackerManager changeTrackerManager,
            bool hasSensor,
            IEnumerable<IDeviceTableContextItemProvider> contextItemProviders)
        {
            _variableList = variableList;
            _processVariables = processVariables;
            _changeTrackerManager = changeTrackerManager;
            _contextItemProviders = contextItemProviders;
            HasSensor = hasSensor;
            HasConditions = !processDataDictionary.First().Key.Variable.IsNullOrEmpty();
            Name = title;
            _processDataEntriesByConditionDict = processDataDictionary;
            if (HasConditions)
            {
                _selectedCondition = processDataDictionary.First().Key;
                SetupConditionVariable(conditionVariable);
                ExtendConditionDictByVariableStates();
                // With a sensor, the view is read-only when the condition variable cannot be
                // written, because changing conditions would require writing it. A condition
                // variable that SetupConditionVariable left null counts as not writable.
                IsReadOnly = HasSensor && _conditionVariable?.IsWritable != true;
            }

            InitializeUiElements();
        }

        /// <summary>
        /// Each access wraps the lazily built collection in a new read-only wrapper. Both lists
        /// hold the entries of every condition, not just those of the selected one.
        /// </summary>
        public ReadOnlyObservableCollection<IItemViewModel> Children =>
            new ReadOnlyObservableCollection<IItemViewModel>(ChildrenInternal);

        public ReadOnlyObservableCollection<IItemViewModel> VisibleChildren =>
            new ReadOnlyObservableCollection<IItemViewModel>(VisibleChildrenInternal);

        public IItemViewModel Parent => null;

        public IItemViewModel SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                Set(ref _selectedItem, value);
            }
        }

        public event EventHandler<ConditionChangedEventArgs> ConditionChanged;

        public Condition SelectedCondition
        {
            get => _selectedCondition;
            set
            {
                // Values equal by variable, subindex and value are ignored before Set is tried. A
                // new Condition instance that describes the current condition therefore causes no
                // device write and no rebuild.
                if (ConditionsAreEqual(_selectedCondition, value))
                {
                    return;
                }

                if (!Set(ref _selectedCondition, value))
                {
                    return;
                }

                // The order matters. With a sensor the new value is written to the device first.
                // UndoChanges then reverts pending edits in the table that still shows the old
                // condition. Only after that are the views switched and ConditionChanged raised.
                if (HasSensor)
                {
                    UpdateConditionVariableState();
                }

                UndoChanges();
                UpdateUiElements();
                ConditionChanged?.Invoke(this, new ConditionChangedEventArgs(_selectedCondition));
            }
        }

        public RadioBoxViewModel ConditionSelector { get; } = new RadioBoxViewModel();

        public bool HasSensor { get; }

        public string ProcessDataSizeText
        {
            get => _processDataSize;
            private set => Set(ref _processDataSize, value);
        }

        public bool HasConditions { get; }

        public IoddProcessDataViewerOverViewTableViewModel OverviewTable
        {
            get => _overViewTable;
            // The selection handler moves from the old table to the new one, so only the table on
            // display forwards selection changes. An equal table returns before anything is
            // unsubscribed.
            private set
            {
                if (_overViewTable != null && _overViewTable.Equals(value))
                {
                    return;
                }

                if (OverviewTable is not null)
                {
                    OverviewTable.SelectedIndexIdChanged -= OverviewTable_SelectedIndexIdChanged;
                }

                if (!Set(ref _overViewTable, value))
                {
                    return;
                }

                if (OverviewTable is not null)
                {
                    OverviewTable.SelectedIndexIdChanged += OverviewTable_SelectedIndexIdChanged;
                }
            }
        }

        public ProcessDataOctetOverviewViewModel ProcessDataOctetOverviewViewModel
        {
            get => _processDataOctetOverViewViewModel;
            // UpdateOctetOverview creates a new octet overview on every condition change. This
            // setter moves the selection handler onto the new instance, so the replaced one no
            // longer forwards selection.
            set
            {
                if (ProcessDataOctetOverviewViewModel is not null)
                {
                    ProcessDataOctetOverviewViewModel.SelectedIndexIdChanged -=
                        ProcessDataOctetOverviewViewModelOnSelectedIndexIdChanged;
                }

                if (!Set(ref _processDataOctetOverViewViewModel, value))
                {
                    return;
                }

                if (ProcessDataOctetOverviewViewModel is not null)
                {
                    ProcessDataOctetOverviewViewModel.SelectedIndexIdChanged +=
                        ProcessDataOctetOverviewViewModelOnSelectedIndexIdChanged;
                }
            }
        }

        public string ConditionVariableText
        {
            get => _conditionVariableText;
            set => Set(ref _conditionVariableText, value);
        }

        public bool CompactModeEnabled
        {
            get => _compactModeEnabled;
            set => Set(ref _compactModeEnabled, value);
        }

        public bool IsReadOnly
        {
            get => _isReadOnly;
            set => Set(ref _isReadOnly, value);
        }

        public string DisplayName => Name;

        public string Name
        {
            get => _name;
            set => Set(ref _name, value);
        }

        public Type Type => GetType();

        /// <summary>
        /// Yields an empty menu, built anew on each read.
        /// </summary>
        public IEnumerable<ContextMenuItemViewModel> ContextMenu => BuildContextMenu();

        public bool IsExpanded { get; set; }

        /// <summary>
        /// Either accessor builds both children collections together on first use, from the
        /// complete entry list that the constructor has already built.
        /// </summary>
        private RangeObservableCollection<IItemViewModel> ChildrenInternal
        {
            get
            {
                if (_childrenInternal is null)
                {
                    InitializeChildren();
                }

                return _childrenInternal;
            }
        }

        private RangeObservableCollection<IItemViewModel> VisibleChildrenInternal
        {
            get
            {
                if (_visibleChildrenInternal is null)
                {
                    InitializeChildren();
                }

                return _visibleChildrenInternal;
            }
        }

        /// <summary>
        /// True when the selected condition has at least one entry. Conditions added only from the
        /// variable's range have none. Change notification is raised by hand wherever the filtered
        /// list is replaced.
        /// </summary>
        public bool AnyProcessDataForThisCondition => _dataEntryViewModelList.Count != 0;

        public void Expand()
        {
        }

        public void Collapse()
        {
        }

        /// <summary>
        /// Detaches the handlers this instance attached to the selector, the condition variable and
        /// both overviews, then disposes the selector. The selector and variable handlers are
        /// attached only when conditions are in use, hence the HasConditions check.
        /// </summary>
        public void Dispose()
        {
            if (HasConditions)
            {
                ConditionSelector.PropertyChanged -= ConditionSelector_PropertyChanged;
                if (_conditionVariable != null)
                {
                    _conditionVariable.ValueChanged -= ConditionVariable_ValueChanged;
                }
            }

            ConditionSelector?.Dispose();
            if (OverviewTable is not null)
            {
                OverviewTable.SelectedIndexIdChanged -= OverviewTable_SelectedIndexIdChanged;
            }

            if (ProcessDataOctetOverviewViewModel is not null)
            {
                ProcessDataOctetOverviewViewModel.SelectedIndexIdChanged -=
                    ProcessDataOctetOverviewViewModelOnSelectedIndexIdChanged;
            }
        }

        /// <summary>
        /// Adds an empty entry list for each single value in the condition variable's range that no
        /// existing key has, so the selector offers every state even without process data for it.
        /// For example, with single values 0, 1 and 2 and keys for 0 and 1, a key with value 2 and
        /// subindex 0 is added. Range items that are not single values are skipped. Values that
        /// GetValueAsByte cannot convert are logged and skipped. Existing keys are matched on value
        /// alone.
        /// </summary>
        private void ExtendConditionDictByVariableStates()
        {
            if (_conditionVariable?.Item is not DataItemBase conditionDataItem)
            {
                return;
            }

            foreach (var value in conditionDataItem.Range.Ranges)
            {
                if (value is not SingleValueBase singleValue)
                {
                    continue;
                }

                byte byteValue;
                try
                {
                    byteValue = GetValueAsByte(singleValue.Value);
                }
                catch (Exception e)
                {
                    Logger.Warning(e, $"Failed to convert condition variable value '{singleValue.Value}' to byte: {e.Message}");
                    continue;
                }

                if (!_processDataEntriesByConditionDict.Keys.Any(x => x.Value.Equals(byteValue)))
                {
                    var condition = new Condition
                    {
                        Variable = _conditionVariable.Id,
                        SubIndex = 0,
                        Value = byteValue
                    };

                    _processDataEntriesByConditionDict.Add(condition, new List<DataViewerEntryObject>());
                }
            }
        }

        /// <summary>
        /// Both collections start as the same complete list of entries from every condition.
        /// </summary>
        private void InitializeChildren()
        {
            _childrenInternal = new RangeObservableCollection<IItemViewModel>();
            _visibleChildrenInternal = new RangeObservableCollection<IItemViewModel>();
            _childrenInternal.AddRange(_completeListOfDataViewerEntryVms);
            _visibleChildrenInternal.AddRange(_completeListOfDataViewerEntryVms);
        }

        /// <summary>
        /// Calls Undo on each entry of the current overview table. The SelectedCondition setter
        /// runs this before the table is switched, so it acts on the old condition's entries.
        /// </summary>
        private void UndoChanges()
        {
            foreach (var viewModel in OverviewTable.ProcessDataEntryObjects)
            {
                viewModel.Undo();
            }
        }

        /// <summary>
        /// Runs only with a sensor. For an array variable, the chosen element is the one whose Id
        /// is the first key's variable name followed by "_SubIndex" and the subindex; a key with
        /// subindex 2 gives an Id ending in "_SubIndex2". If no element matches, the condition
        /// variable stays null and no handler is attached. Any other variable is used as given.
        /// </summary>
        private void SetupConditionVariable(ISensorVariable conditionVariable)
        {
            if (!HasSensor)
            {
                return;
            }

            if (conditionVariable is ISensorVariable<IEnumerable<ISensorVariable>> arrayVariable)
            {
                var entry = _processDataEntriesByConditionDict.First().Key;
                var variableName = $"{entry.Variable}_SubIndex{entry.SubIndex}";
                _conditionVariable =
                    arrayVariable.Value.FirstOrDefault(x => x.Id.Equals(variableName));

                if (_conditionVariable != null)
                {
                    _conditionVariable.ValueChanged += ConditionVariable_ValueChanged;
                }
            }
            else
            {
                _conditionVariable = conditionVariable;
                _conditionVariable.ValueChanged += ConditionVariable_ValueChanged;
            }
        }

        /// <summary>
        /// A change on the device first moves the selector to the variable's new value. The
        /// selected condition is then derived from the selector, which follows the same path as a
        /// user's choice.
        /// </summary>
        private void ConditionVariable_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            SetConditionSelectorToCurrentConditionVariableValue();
            UpdateSelectedConditionFromSelector();
        }

        /// <summary>
        /// Writes the selected condition value to the device only when the variable does not
        /// already hold it. A change that came from the device, where the variable already has the
        /// value, is therefore not written back.
        /// </summary>
        private void UpdateConditionVariableState()
        {
            if (_conditionVariable.ValueEquals(_selectedCondition.Value))
            {
                return;
            }

            _conditionVariable?.SetValue(_selectedCondition.Value);
            _conditionVariable?.WriteToDevice();
        }

        /// <summary>
        /// The order follows the dependencies. The complete list must exist before it is filtered.
        /// The bit length and the filtered list must exist before the overview table is built from
        /// them. The table must exist before the octet overview copies its selection. Setting up
        /// the selector can already change SelectedCondition and rebuild the views through the
        /// setter; the octet overview is then built for the final condition. Device reads come
        /// last.
        /// </summary>
        private void InitializeUiElements()
        {
            GenerateCompleteDataViewerEntryList();
            UpdateConditionVariableText();
            UpdateProcessDataSizeText();
            UpdateCurrentSelectionDataViewModels();
            UpdateOverviewTable();
            if (HasConditions)
            {
                InitializeConditionSelectorItems();
            }

            UpdateOctetOverview();
            EnsureAllVariablesRead();
        }

        /// <summary>
        /// With a sensor, asks each process variable to read from the device once during setup.
        /// </summary>
        private void EnsureAllVariablesRead()
        {
            if (!HasSensor)
            {
                return;
            }

            foreach (var variable in _processVariables)
            {
                variable.ReadFromDevice();
            }
        }

        /// <summary>
        /// Without conditions the lookup condition is null, so GetDataItem falls back to
        /// SelectedCondition. That is null too, and it matches data items that have no condition.
        /// Each view model is still tagged with its dictionary key, which
        /// UpdateCurrentSelectionDataViewModels filters on.
        /// </summary>
        private void GenerateCompleteDataViewerEntryList()
        {
            var viewModelList = new List<DataViewerEntryViewModel>();
            foreach (var dataViewerLists in _processDataEntriesByConditionDict)
            {
                Condition condition = dataViewerLists.Key;
                if (!HasConditions)
                {
                    condition = null;
                }

                var dataEntryViewModels = GenerateDataEntryViewModelList(dataViewerLists.Value, condition);
                foreach (var dataEntryViewModel in dataEntryViewModels)
                {
                    dataEntryViewModel.Condition = dataViewerLists.Key;
                }

                viewModelList.AddRange(dataEntryViewModels);
            }

            _completeListOfDataViewerEntryVms = viewModelList;
        }

        /// <summary>
        /// Builds a new octet overview for the selected condition from its filtered entries and bit
        /// length. Process variables are handed over only when there is a sensor.
        /// </summary>
        private void UpdateOctetOverview()
        {
            ProcessDataOctetOverviewViewModel = new ProcessDataOctetOverviewViewModel(
                SelectedCondition,
                _currentProcessDataSize,
                _dataEntryViewModelList,
                HasSensor ? _processVariables : null);
            // Skipped when the table has no selection, so the new octet overview starts without
            // one; otherwise it takes the table's selection through the silent update.
            if (OverviewTable.SelectedIndexId is not null)
            {
                ProcessDataOctetOverviewViewModel?.UpdateSelectedIndexIdSilent(
                    OverviewTable.SelectedIndexId);
            }
        }

        /// <summary>
        /// Mirrors a table selection into the octet overview. It also selects the entry with the
        /// same Id in the filtered list, or null when none matches.
        /// </summary>
        private void OverviewTable_SelectedIndexIdChanged(
            object sender,
            ValueChangedEventArgs<string> e)
        {
            ProcessDataOctetOverviewViewModel?.UpdateSelectedIndexIdSilent(e.Value);
            SelectedItem = _dataEntryViewModelList.FirstOrDefault(x => x.Id.Equals(e.Value));
        }

        /// <summary>
        /// The reverse direction: a selection in the octet overview is mirrored into the overview
        /// table and into SelectedItem in the same way.
        /// </summary>
        private void ProcessDataOctetOverviewViewModelOnSelectedIndexIdChanged(
            object sender,
            ValueChangedEventArgs<string> e)
        {
            OverviewTable?.UpdateSelectedIndexIdSilent(e.Value);
            SelectedItem = _dataEntryViewModelList.FirstOrDefault(x => x.Id.Equals(e.Value));
        }

        /// <summary>
        /// Called from the SelectedCondition setter after the new value is stored. Setting the
        /// selector here can call back into UpdateSelectedConditionFromSelector, but the setter
        /// then ignores the equal condition. The octet overview is rebuilt before the selected item
        /// is taken from the table, which may be a cached table with its own selection.
        /// </summary>
        private void UpdateUiElements()
        {
            UpdateConditionVariableText();
            UpdateProcessDataSizeText();
            UpdateCurrentSelectionDataViewModels();
            UpdateOverviewTable();

            var matchingCondition = _processDataEntriesByConditionDict.FirstOrDefault(x => ConditionsAreEqual(x.Key, SelectedCondition));

            // With a sensor, the selector follows the device's current value. Without one, it is
            // set to the item whose id equals the selected condition's value; a condition value of
            // 3 picks the item with id 3.
            if (HasSensor)
            {
                SetConditionSelectorToCurrentConditionVariableValue();
            }
            else
            {
                ConditionSelector.SelectedItem = ConditionSelector.Items.FirstOrDefault(x => (byte)x.ItemId == matchingCondition.Key.Value);
            }

            UpdateOctetOverview();
            UpdateSelectedItemBasedOnTable();
        }

        /// <summary>
        /// With conditions, keeps the entries whose tag equals the selected condition by value.
        /// Without conditions, the complete list itself is used.
        /// </summary>
        private void UpdateCurrentSelectionDataViewModels()
        {
            _dataEntryViewModelList = HasConditions
                ? _completeListOfDataViewerEntryVms.Where(x => ConditionsAreEqual(x.Condition, SelectedCondition)).ToList()
                : _completeListOfDataViewerEntryVms;

            NotifyOfPropertyChange("AnyProcessDataForThisCondition");
        }

        /// <summary>
        /// After a table switch, SelectedItem is restored from the table's selected item by Id, or
        /// cleared when the table has no selection.
        /// </summary>
        private void UpdateSelectedItemBasedOnTable()
        {
            var currentItem = OverviewTable.SelectedItem;
            if (currentItem is null)
            {
                SelectedItem = null;
                return;
            }

            SelectedItem = _dataEntryViewModelList.FirstOrDefault(x => x.Id.Equals(currentItem.Id));
        }

        /// <summary>
        /// Shows the variable name of the dictionary's first key, not that of the selected
        /// condition.
        /// </summary>
        private void UpdateConditionVariableText()
        {
            ConditionVariableText = ConditionTextBase + _processDataEntriesByConditionDict.FirstOrDefault().Key.Variable;
        }

        /// <summary>
        /// Takes the bit length of the first data item whose condition equals the selected one; a
        /// bit length of 16 gives "Bit length: 16 bit". When nothing matches, the size is null and
        /// the number is left out of the text.
        /// </summary>
        private void UpdateProcessDataSizeText()
        {
            var matchingItem = _variableList.FirstOrDefault(x => ConditionsAreEqual(x.Condition, SelectedCondition));
            _currentProcessDataSize = matchingItem?.BitLength;
            ProcessDataSizeText = $"{SizeTextBase} {_currentProcessDataSize} bit";
        }

        /// <summary>
        /// Without conditions, one table is built once and kept. With conditions, the table is
        /// looked up by value in the cache and created the first time a condition is used, so each
        /// condition keeps one table for the lifetime of this view model.
        /// </summary>
        private void UpdateOverviewTable()
        {
            if (!HasConditions)
            {
                if (OverviewTable is not null)
                {
                    return;
                }

                OverviewTable = new IoddProcessDataViewerOverViewTableViewModel(_dataEntryViewModelList, HasSensor ? _processVariables : null);
                return;
            }

            if (DictionaryContainsCondition(_tableCacheDictionary, SelectedCondition, out var key))
            {
                OverviewTable = _tableCacheDictionary[key];
            }
            else
            {
                var overviewTable = new IoddProcessDataViewerOverViewTableViewModel(_dataEntryViewModelList, HasSensor ? _processVariables : null);
                _tableCacheDictionary.Add(SelectedCondition, overviewTable);
                OverviewTable = overviewTable;
            }
        }

        /// <summary>
        /// Returns an empty list for a null or empty input. Colors are assigned by position within
        /// this condition's list, starting at 0. Without a sensor, entries get no value editor and
        /// no change tracking. With a sensor, each entry is matched to a process variable by Id;
        /// entries without one are logged and left without an editor. Only read-write and
        /// write-only items are registered with the change tracker, together with delegates that
        /// write, undo and read the variable state.
        /// </summary>
        private List<DataViewerEntryViewModel> GenerateDataEntryViewModelList(
            List<DataViewerEntryObject> processDataItemList, Condition condition = null)
        {
            var dataEntryViewModelList = new List<DataViewerEntryViewModel>();
            if (processDataItemList == null || processDataItemList.Count == 0)
            {
                return dataEntryViewModelList;
            }

            foreach (var entry in processDataItemList)
            {
                dataEntryViewModelList.Add(new DataViewerEntryViewModel(entry, GetDataItem(entry.Id, condition), _contextItemProviders));
            }

            int index = 0;
            foreach (var viewModel in dataEntryViewModelList)
            {
                viewModel.SetColor(index++);
            }

            if (!HasSensor)
            {
                return dataEntryViewModelList;
            }

            foreach (var entry in dataEntryViewModelList)
            {
                var entryVariable = _processVariables.FirstOrDefault(x => x.Id == entry.Id);
                if (entryVariable is null)
                {
                    Logger.Warning("Couldn't find variable with ID " + entry.Id);
                    continue;
                }

                entry.SetValueEditor(entryVariable);
                var context = new ItemContext(
                    entry.Item, () => entry.WriteToDevice(), () => entry.Undo(), () => entryVariable.State);

                switch (entry.Item.AccessRights)
                {
                    case Ralrarex.Common.Import.DataItem.Access.ReadWrite:
                    case Ralrarex.Common.Import.DataItem.Access.WriteOnly:
                        _changeTrackerManager.AddTrackableItem(entry, context, entry.ValueEditor);
                        break;
                }
            }

            return dataEntryViewModelList;
        }

        /// <summary>
        /// Finds the data item for the given condition, or for the selected one when none is
        /// passed. For a composite item, the child with the requested Id is returned, or null if
        /// there is none. Any other item is returned as it is, whatever the Id.
        /// </summary>
        private IDataItem GetDataItem(string valueId, Condition condition = null)
        {
            var mainDataItem = _variableList.FirstOrDefault(x => ConditionsAreEqual(x.Condition, condition ?? SelectedCondition));
            if (mainDataItem is CompositeItem composite)
            {
                return composite.Items.FirstOrDefault(x => x.Id.Equals(valueId));
            }

            return mainDataItem;
        }

        /// <summary>
        /// Builds one radio item per condition key, using the byte value both as its text and as
        /// its id. The selector is set and the condition derived before the change handler is
        /// attached, so the initial selection runs through UpdateSelectedConditionFromSelector
        /// once, through the explicit call.
        /// </summary>
        private void InitializeConditionSelectorItems()
        {
            ConditionSelector.Items.Clear();
            foreach (var condition in _processDataEntriesByConditionDict)
            {
                ConditionSelector.Items.Add(new RadioBoxItem(condition.Key.Value.ToString(), condition.Key.Value));
            }

            SetConditionSelectorToCurrentConditionVariableValue();

            UpdateSelectedConditionFromSelector();
            ConditionSelector.PropertyChanged += ConditionSelector_PropertyChanged;
        }

        private void SetConditionSelectorToCurrentConditionVariableValue()
        {
            var defaultValueText = GetCurrentConditionValue();
            ConditionSelector.SelectedItem = ConditionSelector.Items.FirstOrDefault(x => x.Text.Equals(defaultValueText));
        }

        /// <summary>
        /// Without a sensor, the first selector item is the default. A numeric variable whose value
        /// is null yields an empty string. That string matches no item and leaves the selector
        /// without a selection.
        /// </summary>
        private string GetCurrentConditionValue()
        {
            if (!HasSensor)
            {
                return ConditionSelector.Items.FirstOrDefault()?.Text;
            }

            // The device read happens before the typed values are inspected. A bool value yields
            // "1" or "0", matching the numeric selector text.
            _conditionVariable?.ReadFromDevice();

            if (_conditionVariable is ISensorVariable<ulong?> valUInt)
            {
                return valUInt.Value.ToString();
            }

            if (_conditionVariable is ISensorVariable<long?> valInt)
            {
                return valInt.Value.ToString();
            }

            if (_conditionVariable is ISensorVariable<bool?> valBool)
            {
                return valBool.Value.HasValue ? (valBool.Value.Value ? "1" : "0") : string.Empty;
            }

            // Default to first item in ConditionSelector
            return ConditionSelector.Items.FirstOrDefault()?.Text;
        }

        /// <summary>
        /// Reacts only to changes of the selector's SelectedItem property.
        /// </summary>
        private void ConditionSelector_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!(sender is RadioBoxViewModel))
            {
                return;
            }

            if (e.PropertyName != "SelectedItem")
            {
                return;
            }

            UpdateSelectedConditionFromSelector();
        }

        /// <summary>
        /// With no selection, the filtered list is emptied and the selected condition is kept.
        /// Otherwise the first key whose value equals the item's id as a byte becomes the selected
        /// condition. Keys that differ only in subindex or variable are not told apart here.
        /// </summary>
        private void UpdateSelectedConditionFromSelector()
        {
            if (ConditionSelector.SelectedItem is null)
            {
                _dataEntryViewModelList = new List<DataViewerEntryViewModel>();
                NotifyOfPropertyChange("AnyProcessDataForThisCondition");
                return;
            }

            var entry = _processDataEntriesByConditionDict.FirstOrDefault(x => x.Key.Value == (byte)ConditionSelector.SelectedItem.ItemId);
            SelectedCondition = entry.Key;
        }

        /// <summary>
        /// Matches keys by value with ConditionsAreEqual and hands back the stored key instance,
        /// which the caller then uses with the dictionary indexer. The key is null when nothing
        /// matches.
        /// </summary>
        private bool DictionaryContainsCondition(
            Dictionary<Condition, IoddProcessDataViewerOverViewTableViewModel> dictionary,
            Condition condition,
            out Condition key)
        {
            foreach (var kvp in dictionary.Where(kvp => ConditionsAreEqual(kvp.Key, condition)))
            {
                key = kvp.Key;
                return true;
            }

            key = null;
            return false;
        }

        /// <summary>
        /// Long and ulong values are narrowed by a plain cast, which in the default unchecked
        /// context keeps only the low eight bits, so 257 becomes 1. A bool becomes 1 or 0. Any
        /// other type throws, and ExtendConditionDictByVariableStates catches and logs it. A null
        /// value throws from the GetType call in the message.
        /// </summary>
        private static byte GetValueAsByte(object value)
        {
            return value switch
            {
                long l => (byte)l,
                ulong u => (byte)u,
                bool b => (byte)(b ? 1 : 0),
                _ => throw new InvalidCastException($"Cannot convert type '{value.GetType().Name}' to byte")
            };
        }

        /// <summary>
        /// Two nulls count as equal and one null as unequal. Otherwise the value, subindex and
        /// variable name must all match. The class compares conditions this way rather than by
        /// reference.
        /// </summary>
        private static bool ConditionsAreEqual(Condition condition, Condition toCompare)
        {
            if (condition is null && toCompare is null)
                return true;

            if (condition is null || toCompare is null)
                return false;

            return condition.Value == toCompare.Value
                   && condition.SubIndex == toCompare.SubIndex
                   && condition.Variable == toCompare.Variable;
        }

        private static List<ContextMenuItemViewModel> BuildContextMenu()
        {
            return new List<ContextMenuItemViewModel>();
        }
    }
}
