/*
 * Builds a tree of dashboard tile sources for an IO-Link sensor from its IODD device menu, then
 * swaps process-data leaves for live signal sources. The constructor indexes the sensor's plain
 * variables by id and runs InitializeMenu once. InitializeMenu runs GenerateDeviceMenu, which
 * reads unread condition variables and builds item view models. It then runs
 * CreateSourcesFromMenu, which turns those items into content-source nodes and replaces PDI/PDO
 * leaves with signals, adds a product image under the ident node, and derives flat, input and
 * output arrays. Without an IODD or a matching menu set, the cached fields stay null and the
 * getters return null or empty arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Ralrarex.Common;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Logging;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Resources;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Utils;
using Ralrarex.Visuals.Services.BusyIndicator;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ChangeTracking;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Caliburn.Micro;
using MoreLinq;
using Ralrarex.Common.Devices.IoLink.Variables;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.IoLink
{
    public class IoddMenuTreeSourceCollection : ITreeSourceCollection
    {
        private static readonly ILogger Logger = Logger<IoddMenuTreeSourceCollection>.Create();
        
        /// <summary>
        /// Parameter ids that GetIdentSources keeps; each leaf's UniqueId is compared with
        /// case-sensitive string equality, so a leaf with no UniqueId never matches.
        /// </summary>
        private static readonly string[] DefaultDashboardGeneralInfoSourceNames = new[]
        {
            "V_VendorName",
            "V_ProductName",
            "V_ProductID",
        };

        /// <summary>
        /// The menu set is looked up by this value's name upper-cased, so All becomes the key
        /// "ALL".
        /// </summary>
        private readonly MenuSet _menuSet = MenuSet.All;
        
        private readonly IClipboard _clipboard;
        private readonly IDeviceMenuFactory _deviceMenuFactory;
        private readonly INotificationService _notificationService;
        private readonly IResourceManager _resourceManager;
        private readonly IIoLinkSensor _sensor;
        private readonly ISignalSourcesProvider _signalSourcesProvider;
        /// <summary>
        /// Holds only plain variables keyed by Id; ToDictionary throws on a duplicate Id, which
        /// makes the constructor fail.
        /// </summary>
        private readonly Dictionary<string, ISensorVariable> _variables;
        private readonly IVariableSyncEngine _variableSyncEngine;
        /// <summary>
        /// Reset at the start of CreateSourcesFromMenu, set by any failed item, and checked once
        /// the tree is built, so many failures still raise a single warning.
        /// </summary>
        private bool _anyDataSourceInitErrors;
        private DeviceMenuViewModelCollection _deviceMenuViewModelCollection;
        private ITileContentSource[] _flatListOfSources;
        private ISignalContentSource[] _inputSignals;
        private ISignalContentSource[] _outputSignals;
        private ITileContentSource[] _rootNodes;
        private ITableVariableProvider _variableProvider;

        public IoddMenuTreeSourceCollection(
            IIoLinkSensor sensor,
            IVariableSyncEngine variableSyncEngine,
            ISignalSourcesProvider signalSourcesProvider,
            ICoreServices coreServices,
            IClipboard clipboard,
            IDeviceMenuFactory deviceMenuFactory)
        {
            _sensor = sensor ?? throw new ArgumentNullException(nameof(sensor));
            _variableSyncEngine = variableSyncEngine ?? throw new ArgumentNullException(nameof(variableSyncEngine));
            _signalSourcesProvider = signalSourcesProvider;
            _clipboard = clipboard;
            _deviceMenuFactory = deviceMenuFactory;
            // coreServices is not null-checked, so a null value fails here with a
            // NullReferenceException.
            _resourceManager = coreServices.ResourceManager;
            _notificationService = coreServices.NotificationService;

            // Composite variables are discarded; only plain variables can back observable sources
            // or condition lookups.
            var (compositeVariables, plainVariables) = _sensor.IoddExt.Variables.ExtractCompositeAndPlainVariables();
            _variables = plainVariables.ToDictionary(x => x.Id, x => x);
            
            // Must run after _variables is filled, because condition lookups and source creation
            // read it.
            InitializeMenu();
        }

        public void Dispose()
        {
            (_variableProvider as IDisposable)?.Dispose();
        }

        public IEnumerable<ITileContentSource> GetSourceCollection()
        {
            return _flatListOfSources;
        }

        public IEnumerable<ITileContentSource> GetOutputSources()
        {
            // ToArray hands callers a copy of the cached array; before a successful init the field
            // is null and an empty array is returned.
            return _outputSignals?.ToArray() ?? Array.Empty<ISignalContentSource>();
        }

        public IEnumerable<ITileContentSource> GetInputSources()
        {
            return _inputSignals?.ToArray() ?? Array.Empty<ISignalContentSource>();
        }

        public IEnumerable<ITileContentSource> GetIdentSources()
        {
            // The ident node is the first root whose name contains "ident" in any case; with no
            // such root, or no roots, null is returned.
            var identNode = _rootNodes?.FirstOrDefault(x => x.Name.ToLower().Contains("ident"));

            if (identNode == null) return null;

            // OfType<ParameterContentSource> skips the product image source that AddCustomSources
            // adds; a leaf whose table item is not a parameter yields a null id and is filtered
            // out.
            return identNode.GetLeaves().OfType<ParameterContentSource>()
                .Where(x => DefaultDashboardGeneralInfoSourceNames.Contains(((IIdentity)(x.TableItem as IParameterViewModel))?.UniqueId));
        }

        public IEnumerable<ITileContentSource> GetHierarchicalSourceCollection()
        {
            return _rootNodes;
        }

        private void InitializeMenu()
        {
            if (!_sensor.HasIodd)
            {
                return;
            }

            GenerateDeviceMenu(_menuSet);
            // Null here means the requested menu set was missing from the device menu.
            if (_deviceMenuViewModelCollection == null)
            {
                return;
            }

            // Order matters: CreateSourcesFromMenu sets _rootNodes, which AddCustomSources needs,
            // and CreateFlatLists runs last so the flat lists include the product image.
            CreateSourcesFromMenu();
            AddCustomSources();
            CreateFlatLists();
        }

        private void CreateFlatLists()
        {
            _flatListOfSources = _rootNodes.GetFlatListOfSources().ToArray();

            var signalSources = _flatListOfSources.OfType<ISignalContentSource>().ToArray();
            // Signals wrapping a SignalPair count as outputs; every other signal source counts as
            // an input. Except also removes duplicate entries.
            _outputSignals = signalSources.Where(x => x.Signal is SignalPair).ToArray();
            _inputSignals = signalSources.Except(_outputSignals).ToArray();
        }

        private void AddCustomSources()
        {
            var identNode = _rootNodes.FirstOrDefault(x => x.Name.ToLower().Contains("ident"));

            if (identNode == null) return;

            // Added after signal replacement has run, so this source is never swapped for a
            // signal.
            var productPicture = new CustomContentSource("Product image", "ProductPicture",
                typeof(IProductPicture), GetDefaultSensorImage(_sensor))
            {
                Parent = identNode, 
                Branch = "Uncategorized",
            };
            
            identNode.Children.Add(productPicture);
        }

        private ImageSource GetDefaultSensorImage(IIoLinkSensor sensor)
        {
            System.Windows.Media.ImageSource sensorImage = sensor.GetSensorImage();
            
            if (sensorImage == null)
            {
                // Falls back to a generic geometry image when the sensor supplies none.
                sensorImage = _resourceManager.GetGeometryImage("GSensor", "Brush_Black");
            }

            return sensorImage;
        }

        private void CreateSourcesFromMenu()
        {
            _anyDataSourceInitErrors = false;
            var processDataMenuNode = new GroupTileContentSource("Process data", _sensor, typeof(IIoddParameter));
            // Items that fail to convert come back null and are dropped, so one bad item does not
            // remove its siblings.
            var inputSourceNodes = _deviceMenuViewModelCollection.PdiItems
                .Select(x => CreateIoddSourceNodeRecursive(x, processDataMenuNode)).Where(x => x != null).ToArray();
            var outputSourceNodes = _deviceMenuViewModelCollection.PdoItems
                .Select(x => CreateIoddSourceNodeRecursive(x, processDataMenuNode)).Where(x => x != null).ToArray();
            processDataMenuNode.Children.AddValidRange(inputSourceNodes);
            processDataMenuNode.Children.AddValidRange(outputSourceNodes);

            // Parameter items become root nodes with no parent, so their ids are just their own
            // UniqueId.
            var parameters = _deviceMenuViewModelCollection.ParameterItems
                .Select(x => CreateIoddSourceNodeRecursive(x, null)).Where(x => x != null).ToArray();

            var signals = _signalSourcesProvider.GetSignalSources(_sensor);
            
            // Runs after the PDI/PDO nodes are attached, replacing each top-level node's children
            // in place. A missing "PDO" or "PDI" signal makes First throw, and nothing here
            // catches it.
            outputSourceNodes.Apply(pdoSource => ReplaceProcessDataOut(signals.OutputSignals, pdoSource));
            inputSourceNodes.Apply(pdiSource => ReplaceProcessDataIn(signals.InputSignals, pdiSource));

            // Roots are ordered with the process data group first and the parameter trees after
            // it.
            _rootNodes = processDataMenuNode.ToEnumerable<ITileContentSource>().Concat(parameters).ToArray();

            if (_anyDataSourceInitErrors)
            {
                NotifyOfInitErrors();
            }
        }

        private void NotifyOfInitErrors()
        {
            var options = new DisplayOptions(DisplayDuration.For30Seconds);
            _notificationService.NotifyWarning("Error initializing sources", "Something went wrong while initializing the data sources for the current device.", options, null);
        }

        /// <summary>
        /// Builds a node and its subtree recursively. For example, parent Id "A" and item UniqueId
        /// "V_X" give id "A/V_X", and with no parent the id is "V_X". A failing child is caught in
        /// its own call and dropped by AddIfNotNull, whereas an exception for this item drops the
        /// item's whole subtree.
        /// </summary>
        private IParameterContentSource CreateIoddSourceNodeRecursive(IItemViewModel ioddItem, ITileContentSource parent)
        {
            ParameterContentSource entry;
            try
            {
                var fullName = GetFullName(parent, ioddItem);
                var sourceId = (ioddItem as IIdentity)?.UniqueId;
                var id = string.IsNullOrEmpty(parent?.Id) 
                    ? sourceId
                    : string.Join("/", parent.Id, sourceId);
                entry = CreateContentSource(ioddItem, id, fullName);
                entry.Parent = parent;
                if (ioddItem is ICompositeItemViewModel compositeItemViewModel)
                {
                    compositeItemViewModel.Children.ForEach(x => 
                        entry.Children.AddIfNotNull( CreateIoddSourceNodeRecursive(x, entry)));
                }

                // Called only after every child is attached, so the node's subtree is complete at
                // this point.
                entry.UpdateActiveState();
            }
            catch (Exception ex)
            {
                Logger.Warning(ex, "Error creating source(s) for IODD item " + ioddItem?.Name);
                _anyDataSourceInitErrors = true;
                
                return null;
            }

            return entry;
        }

        private ParameterContentSource CreateContentSource(IItemViewModel ioddItem, string id, string fullName)
        {
            // Only read-only parameters that have a matching plain variable get an observable
            // source with a working cyclic update switch. Every other item gets a
            // NullCyclicUpdateSwitch.
            if (ioddItem is IParameterViewModel parameter && parameter.HasReadOnlyValueEditor())
            {
                if (_variables.ContainsKey(parameter.UniqueId))
                {
                    var variable = _variables[parameter.UniqueId];

                    var cyclicUpdateSwitch = new CyclicUpdateSwitch(_variableSyncEngine, variable);

                    return new ObservableIoddParameterContentSource(parameter, id, fullName, cyclicUpdateSwitch,
                        _sensor, variable);
                }
            }
            
            return new ParameterContentSource(ioddItem, id, fullName, new NullCyclicUpdateSwitch(), _sensor);
        }

        private void GenerateDeviceMenu(MenuSet menuSet)
        {
            var iodd = _sensor.IoddExt.Iodd;

            // Condition variables that have never been read are read from the device before any
            // menu items are built.
            ReadProcessDataConditionVariablesIfNecessary(iodd);
            
            // Assigned before the menu-set check, so Dispose still releases the provider when the
            // set is missing.
            _variableProvider = new SignalAdaptingTableVariableProvider(_sensor.Variables, _sensor.GetSignals());
            var itemFactory = new TableItemFactory(_variableProvider, _sensor, new NullPinningContext(),
                new NullChangeTrackerManager(), _notificationService, _clipboard,
                null, null, true, null);

            DeviceUserMenu deviceUserMenu = _deviceMenuFactory.CreateMenu(_sensor);
            var set = menuSet.ToString().ToUpperInvariant();
            // A missing set leaves _deviceMenuViewModelCollection null, and InitializeMenu stops
            // there.
            if (!deviceUserMenu.ParameterMenuSets.TryGetValue(set, out ParameterMenu menuSetMenu))
            {
                return;
            }

            var pdiItems = deviceUserMenu.ProcessDataIn
                .SelectMany(x => itemFactory.Create(x, null)).ToArray();
            var pdoItems = deviceUserMenu.ProcessDataOut
                .SelectMany(x => itemFactory.Create(x, null)).ToArray();
            var parameterItems = menuSetMenu.Parameters.SelectMany(x => itemFactory.Create(x, null));
            _deviceMenuViewModelCollection = new DeviceMenuViewModelCollection(pdiItems, pdoItems, parameterItems);
        }

        private void ReadProcessDataConditionVariablesIfNecessary(Iodd iodd)
        {
            // Gathers the condition variable of each PDI and PDO data item. Distinct makes a
            // shared variable read only once, only variables still in the Unknown state are read,
            // and each read failure is logged without stopping the others.
            iodd.ProcessDataIn.Enumerate().Concat(iodd.ProcessDataOut.Enumerate()).ToList()
                .Select(GetConditionVariable)
                .Where(v => v != null)
                .Distinct()
                .Where(x => x.State.Type == VariableState.Unknown)
                .Apply(ReadVariable);
        }

        private void ReadVariable(ISensorVariable variable)
        {
            try
            {
                variable.ReadFromDevice();
            } 
            catch (Exception ex)
            {
                Logger.Warning(ex, "Error reading variable " + variable.Id);
            }
        }

        private ISensorVariable GetConditionVariable(DataItemBase dataItem)
        {
            // Items without a condition have no condition variable.
            if (dataItem.Condition == null) return null;

            var lookupKey = dataItem.Condition.Variable;
            // Subindex 0 addresses the whole variable. For example, Variable "V_Mode" with
            // SubIndex 2 gives the key "V_Mode_SubIndex2", and an unknown key yields null.
            if (dataItem.Condition.SubIndex != 0)
            {
                lookupKey = lookupKey + "_SubIndex" + dataItem.Condition.SubIndex;
            }

            return _variables.TryGetValue(lookupKey, out var value) ? value : null;
        }

        private static string GetFullName(ITileContentSource parent, IItemViewModel ioddItem)
        {
            // For example, parent FullName "Process data" and item "Temperature" give "Process
            // data/Temperature"; with no parent full name the result is just "Temperature".
            var fullName = (string.IsNullOrEmpty(parent?.FullName) ? string.Empty : parent.FullName + "/") + ioddItem.Name;

            // For buttons show the value name in the definition tree if it's set explicitly.
            if (ioddItem is ButtonViewModel { IsValueNameExplicitlySet: true, } buttonViewModel)
            {
                fullName += "/" + buttonViewModel.ValueName;
            }

            return fullName;
        }

        private static void ReplaceProcessDataOut(IList<ISignalContentSource> signalSources, ITileContentSource pdoSource)
        {
            // The raw PDO signal is listed first; First throws InvalidOperationException if no
            // signal has that name.
            var signalsTemp = new List<ISignalContentSource> { signalSources.First(x => x.Name == "PDO") };

            // Each parameter leaf is matched to a signal whose Id equals the leaf's UniqueId;
            // leaves with no matching signal contribute nothing.
            var sourcesToReplace = pdoSource.GetLeaves(x => x.Children).OfType<IParameterContentSource>()
                .Select(i => signalSources.FirstOrDefault(x => x.Id == ((IIdentity)(i.TableItem as IParameterViewModel))?.UniqueId))
                .Where(x => x != null);

            signalsTemp.AddRange(sourcesToReplace);
            // Because addRawSignals is false, the raw PDO signal goes through the same leaf-name
            // match and is kept only if some leaf is named "PDO".
            ReplaceParameterSourcesWithSignalSources(pdoSource, signalsTemp, pdoSource.Name, false);
        }

        private static void ReplaceProcessDataIn(IList<ISignalContentSource> signalSources, ITileContentSource pdiSource)
        {
            var signalsTemp = new List<ISignalContentSource> { signalSources.First(x => x.Name == "PDI") };

            // Same matching as for PDO: a leaf's UniqueId must equal a signal Id.
            var sourcesToReplace = pdiSource.GetLeaves(x => x.Children).OfType<IParameterContentSource>()
                .Select(i => signalSources.FirstOrDefault(x => x.Id == ((IIdentity)(i.TableItem as IParameterViewModel))?.UniqueId))
                .Where(x => x != null);

            signalsTemp.AddRange(sourcesToReplace);
            ReplaceParameterSourcesWithSignalSources(pdiSource, signalsTemp, pdiSource.Name, false);
        }

        /// <summary>
        /// Rebuilds the node's children from the signals. Each signal takes the first leaf with the
        /// same Name as its template, copying that leaf's parent link, branch, active state and
        /// metadata and recording the leaf as the replaced source. All old children are then
        /// removed, so leaves without a matching signal disappear and the new children form a flat
        /// list.
        /// </summary>
        private static void ReplaceParameterSourcesWithSignalSources(ITileContentSource node, List<ISignalContentSource> signals, string branchName, bool addRawSignals = false)
        {
            var newChildItems = new List<ITileContentSource>();

            foreach (var signal in signals)
            {
                if (addRawSignals && (signal.Name == "PDI" || signal.Name == "PDO"))
                {
                    signal.Branch = branchName;
                    newChildItems.Add(signal);
                    continue;
                }
                
                // Leaves are matched by Name here, even though signals were selected by Id.
                var item = node.GetLeaves(x => x.Children).FirstOrDefault(leaf => leaf.Name == signal.Name);

                if (item == null)
                {
                    continue;
                }

                signal.Parent = node;
                signal.Branch = item.Branch;
                signal.IsActive = item.IsActive;
                signal.ReplacedSource = item;
                AddMetaDataToSignal(signal, item);
                newChildItems.Add(signal);
            }

            // Children are cleared only after the loop, because GetLeaves walks the current
            // children on every iteration.
            node.Children.Clear();
            node.Children.AddValidRange(newChildItems);
        }

        private static void AddMetaDataToSignal(ISignalContentSource targetSignal, ITileContentSource source)
        {
            // Sources without metadata leave the signal's metadata untouched.
            if (!(source is IHaveMetaData sourceHaveMetaData))
            {
                return;
            }

            // Lazily evaluated, so the type list is rebuilt each time the filter below checks an
            // item.
            var sourceMetaDataTypes = sourceHaveMetaData.MetaData.Select(x => x.GetType());

            // Clear signal meta data if the signal has meta data of the same type.
            targetSignal.MetaData.Where(x => sourceMetaDataTypes.Contains(x.GetType())).ToArray()
                .ForEach(x => targetSignal.MetaData.Remove(x));

            // Finally add source meta data.
            sourceHaveMetaData.MetaData.ForEach(sourceMetaData => targetSignal.MetaData.Add(sourceMetaData));
        }
    }
}
