/*
 * Builds the dashboard's tile sources for one IO-Link sensor from its IODD's Pdv menu set, then
 * swaps the process-data entries for live signal sources. The constructor indexes plain sensor
 * variables by id and runs InitializeMenu once. That call turns IODD menus into view models and
 * view models into a tree of content-source nodes. It then hangs a product image under the ident
 * root and replaces PDO/PDI children with signals. The results are cached in arrays that the
 * public getters return. A node that fails to build is logged and dropped, and any such failure
 * raises one warning notification.
 */
namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Media;
    using Ralrarex.Common.Devices;
    using Ralrarex.Common.Devices.IoLink;
    using Ralrarex.Common.Devices.IoLink.Variables;
    using Ralrarex.Common.Import.IoLink;
    using Ralrarex.Common.Import.IoLink.DataItem;
    using Ralrarex.Common.Import.IoLink.UserInterface;
    using Ralrarex.Common.Interfaces;
    using Ralrarex.Common.Logging;
    using Ralrarex.Common.Notifications;
    using Ralrarex.Common.Resources;
    using Ralrarex.Common.Signals;
    using Ralrarex.Common.Types;
    using Ralrarex.Common.Utils;
    using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Utils;
    using Ralrarex.Visuals.UserControls.IoLink.ViewModels;
    using Caliburn.Micro;
    using MoreLinq;

    public class IoddMenuTreeSourceCollection : ITreeSourceCollection, IContentSourceCollection
    {
        private static readonly ILogger Logger = Logger<IoddMenuTreeSourceCollection>.Create();
        private readonly INotificationService _notificationService;
        private readonly IResourceManager _resourceManager;
        private readonly IIoLinkSensor _sensor;
        private readonly ISignalSourcesProvider _signalSourcesProvider;

        /// <summary>
        /// Plain (non-composite) sensor variables keyed by Id. They decide which read-only
        /// parameters get an observable source and resolve process-data condition variables.
        /// ToDictionary throws on duplicate Ids.
        /// </summary>
        private readonly Dictionary<string, ISensorVariable> _variables;
        private readonly IVariableSyncEngine _variableSyncEngine;
        /// <summary>
        /// Set by CreateIoddSourceNodeRecursive whenever a node throws; reset at the start of
        /// CreateIoddSourcesTree and checked once the whole tree is built.
        /// </summary>
        private bool _anyDataSourceInitErrors;
        private ITileContentSource[] _flatListOfSources;
        private ISignalContentSource[] _inputSignals;
        private ISignalContentSource[] _outputSignals;
        private ITileContentSource[] _rootNodes;

        private readonly MenuSet _menuSet = MenuSet.Pdv;

        public IoddMenuTreeSourceCollection(
            IIoLinkSensor sensor,
            IVariableSyncEngine variableSyncEngine,
            ISignalSourcesProvider signalSourcesProvider,
            ICoreServices coreServices)
        {
            _sensor = sensor ?? throw new ArgumentNullException(nameof(sensor));
            _variableSyncEngine = variableSyncEngine ?? throw new ArgumentNullException(nameof(variableSyncEngine));
            _signalSourcesProvider = signalSourcesProvider;

            _resourceManager = coreServices.ResourceManager;
            _notificationService = coreServices.NotificationService;

            // Composite variables are discarded here; only the plain ones are indexed in
            // _variables.
            var (compositeVariables, plainVariables) = sensor.IoddExt.Variables.ExtractCompositeAndPlainVariables();
            _variables = plainVariables.ToDictionary(x => x.Id, x => x);

            InitializeMenu();
        }

        private List<IIoddItem> IoddMenu { get; } = new List<IIoddItem>();

        public IEnumerable<ITileContentSource> GetSourceCollection()
        {
            return _flatListOfSources;
        }

        public IEnumerable<ITileContentSource> GetOutputSources()
        {
            // ToArray on an array returns a new array, so callers cannot alter the cached signal
            // list.
            return _outputSignals.ToArray();
        }

        public IEnumerable<ITileContentSource> GetInputSources()
        {
            return _inputSignals.ToArray();
        }

        public IEnumerable<ITileContentSource> GetHierarchicalSourceCollection()
        {
            return _rootNodes;
        }

        /// <summary>
        /// The order is required: GenerateIoddMenu fills IoddMenu, CreateIoddSourcesTree reads it
        /// to set _rootNodes, and AddCustomSources and IncorporateSignals both work on _rootNodes.
        /// IncorporateSignals runs last because it builds the flat list after every tree change,
        /// including the product image.
        /// </summary>
        private void InitializeMenu()
        {
            if (!_sensor.HasIodd)
            {
                return;
            }

            GenerateIoddMenu(_menuSet);
            CreateIoddSourcesTree();
            AddCustomSources();
            IncorporateSignals();
        }

        private void AddCustomSources()
        {
            // Picks the first root whose name contains "ident" in any case, e.g. "Identification";
            // without such a root no image source is added.
            var identNode = _rootNodes.FirstOrDefault(x => x.Name.ToLower().Contains("ident"));
            if (identNode == null)
            {
                return;
            }

            // GetDefaultSensorImage falls back to a black sensor geometry from the resource
            // manager when the sensor supplies no image.
            var contentSource = new CustomContentSource("Product image", "ProductPicture", typeof(IProductPicture), GetDefaultSensorImage(_sensor))
            {
                Parent = identNode,
                Branch = "Uncategorized"
            };

            identNode.Children.Add(contentSource);
        }

        private ImageSource GetDefaultSensorImage(IIoLinkSensor sensor)
        {
            var imageSource = sensor.GetSensorImage();
            if (imageSource == null)
            {
                imageSource = _resourceManager.GetGeometryImage("GSensor", "Brush_Black");
            }

            return imageSource;
        }

        private void CreateIoddSourcesTree()
        {
            _anyDataSourceInitErrors = false;

            // Select is lazy; the ToArray below forces the recursion, so _anyDataSourceInitErrors
            // is final before it is checked. Roots that failed come back null and are filtered
            // out.
            var iddTreeSources = IoddMenu.Select(x => CreateIoddSourceNodeRecursive(x, null));
            _rootNodes = iddTreeSources.Where(x => x != null).ToArray();

            if (_anyDataSourceInitErrors)
            {
                NotifyOfInitErrors();
            }
        }

        private void NotifyOfInitErrors()
        {
            var notifyOptions = new DisplayOptions(DisplayDuration.Seconds5);
            _notificationService.NotifyWarning("Error initializing sources", "Something went wrong while initializing the data sources for the current sensor.", notifyOptions);
        }

        private void IncorporateSignals()
        {
            var signals = _signalSourcesProvider.GetSignalSources(_sensor);

            // Only second-level nodes (direct children of each root) are searched, which is where
            // the process-data out and in value nodes sit under the process-data root.
            _rootNodes.SelectMany(r => r.Children)
                      .Where(c => c is IIoddParameterContentSource pContentSource && pContentSource.IoddItem is ProcessDataOutValuesViewModel)
                      .Apply(pdoSource => { ReplaceProcessDataOut(signals.OutputSignals, pdoSource); });

            _rootNodes.SelectMany(r => r.Children)
                      .Where(c => c is IIoddParameterContentSource pContentSource && pContentSource.IoddItem is ProcessDataInValuesViewModel)
                      .Apply(pdiSource => { ReplaceProcessDataIn(signals.InputSignals, pdiSource); });

            // Built after the replacements, so process-data entries appear in the flat list as
            // signal sources rather than parameter sources.
            _flatListOfSources = _rootNodes.GetFlatListOfSources().ToArray();

            var signalContentSources = _flatListOfSources.OfType<ISignalContentSource>().ToArray();

            // Signals whose Signal is a SignalPair count as outputs; every other signal source
            // counts as input. Except also drops duplicate references.
            _outputSignals = signalContentSources.Where(x => x.Signal is SignalPair).ToArray();
            _inputSignals = signalContentSources.Except(_outputSignals).ToArray();
        }

        /// <summary>
        /// Builds one node and, for node view models, its subtree. The Id is the parent's Id path
        /// plus this item's UniqueId: a parent "Ident" and an item "V_Serial" give
        /// "Ident/V_Serial". A root, or any node whose parent Id is empty, uses the item id alone.
        /// A throwing child returns null and AddIfNotNull skips it, so only that branch is lost.
        /// UpdateActiveState runs after the children are attached.
        /// </summary>
        private IIoddParameterContentSource CreateIoddSourceNodeRecursive(IIoddItem ioddItem, IIoddParameterContentSource parent)
        {
            IoddParameterContentSource entry;

            try
            {
                var fullName = GetFullName(parent, ioddItem);
                var idString = (ioddItem as IIdentity)?.UniqueId;
                var id = string.IsNullOrEmpty(parent?.Id) ? idString : string.Join("/", parent.Id, idString);

                entry = CreateContentSource(ioddItem, id, fullName);
                entry.Parent = parent;

                if (ioddItem is IoddNodeItemViewModel entryNodeItem)
                {
                    entryNodeItem.Children.ForEach(x => entry.Children.AddIfNotNull(CreateIoddSourceNodeRecursive(x, entry)));
                }

                entry.UpdateActiveState();

                return entry;
            }
            catch (Exception ex)
            {
                Logger.Warning(ex, $"Error creating source(s) for IODD item {ioddItem?.Name}");

                _anyDataSourceInitErrors = true;

                return null;
            }
        }

        private IoddParameterContentSource CreateContentSource(
            IIoddItem ioddItem,
            string id,
            string fullName)
        {
            // A parameter becomes observable only when its value editor is read-only and a plain
            // variable with its UniqueId exists. That source gets a cyclic update switch bound to
            // the sync engine; every other item gets a NullCyclicUpdateSwitch.
            if (ioddItem is IIoddParameterViewModel parameterViewModel && parameterViewModel.HasReadOnlyValueEditor() && _variables.ContainsKey(parameterViewModel.UniqueId))
            {
                var matchingVariable = _variables[parameterViewModel.UniqueId];
                var cyclicUpdateSwitch = new CyclicUpdateSwitch(_variableSyncEngine, matchingVariable);
                return new ObservableIoddParameterContentSource(parameterViewModel, id, fullName, cyclicUpdateSwitch, _sensor, matchingVariable);
            }

            return new IoddParameterContentSource(ioddItem, id, fullName, new NullCyclicUpdateSwitch(), _sensor);
        }

        private void GenerateIoddMenu(MenuSet menuSet)
        {
            var iodd = (Iodd)_sensor.IoddExt.Iodd;
            // Condition variables are read from the device before the item factory and the
            // process-data view model are created.
            ReadProcessDataConditionVariablesIfNecessary(iodd);

            // Union merges configuration and process variables and drops duplicates by default
            // equality.
            var variables = _sensor.IoddExt.Variables.Union(_sensor.IoddExt.ProcessVariables).ToList();

            var itemFactory = new IoddItemFactory(variables, new NullPinningContext(), new NullChangeTrackerManager(), true);

            IoddMenu.Clear();
            var ioddMenuSet = iodd.MenuSets.Get(menuSet);

            var menus = new List<IIoddItem>();

            // Process data always comes first. The other four menus follow in a fixed order
            // (ident, observation, parameters, diagnosis), each taken as the first menu whose
            // display name contains the substring in any case. Menus that are not found are
            // skipped.
            var processData = new IoddProcessDataViewModel(iodd, itemFactory);
            menus.Add(processData);

            var identMenu = ioddMenuSet.Menus.FirstOrDefault(m => m.DisplayName.ToLower().Contains("ident"));
            if (identMenu != null)
            {
                menus.Add(new IoddMenuViewModel(new MenuGroup(identMenu.Menu), itemFactory, identMenu.DisplayName, true));
            }

            var observationMenu = ioddMenuSet.Menus.FirstOrDefault(m => m.DisplayName.ToLower().Contains("obser"));
            if (observationMenu != null)
            {
                menus.Add(new IoddMenuViewModel(new MenuGroup(observationMenu.Menu), itemFactory, observationMenu.DisplayName, true));
            }

            var parametersMenu = ioddMenuSet.Menus.FirstOrDefault(m => m.DisplayName.ToLower().Contains("param"));
            if (parametersMenu != null)
            {
                menus.Add(new IoddMenuViewModel(new MenuGroup(parametersMenu.Menu), itemFactory, parametersMenu.DisplayName, true));
            }

            var diagnosisMenu = ioddMenuSet.Menus.FirstOrDefault(m => m.DisplayName.ToLower().Contains("diag"));
            if (diagnosisMenu != null)
            {
                menus.Add(new IoddMenuViewModel(new MenuGroup(diagnosisMenu.Menu), itemFactory, diagnosisMenu.DisplayName, true));
            }

            IoddMenu.AddRange(menus);
        }

        private void ReadProcessDataConditionVariablesIfNecessary(Iodd iodd)
        {
            // Gathers the condition variables of all process-data-in and -out items, drops
            // unresolved ones and duplicates, and reads only those whose state type is Plain.
            iodd.ProcessDataIn.Enumerate()
                .Concat(iodd.ProcessDataOut.Enumerate())
                .ToList()
                .Select(GetConditionVariable)
                .Where(v => v != null)
                .Distinct()
                .Where(x => x.State.Type == VariableState.Plain)
                .Apply(ReadVariable);
        }

        /// <summary>
        /// Read failures are only logged, so a device error does not stop the menu from being
        /// built.
        /// </summary>
        private void ReadVariable(ISensorVariable variable)
        {
            try
            {
                variable.ReadFromDevice();
            }
            catch (Exception ex)
            {
                Logger.Warning(ex, $"Error reading variable {variable.Id}");
            }
        }

        private ISensorVariable GetConditionVariable(DataItemBase dataItem)
        {
            if (dataItem.Condition == null)
            {
                return null;
            }

            // Ids of sub-indexed variables get a suffix: Variable "V_X" with SubIndex 3 looks up
            // "V_X_SubIndex3", while SubIndex 0 uses "V_X". Ids not found in _variables yield
            // null.
            var id = dataItem.Condition.Variable;
            if (dataItem.Condition.SubIndex != 0)
            {
                id += "_SubIndex" + dataItem.Condition.SubIndex;
            }

            if (!_variables.ContainsKey(id))
            {
                return null;
            }

            var variable = _variables[id];
            return variable;
        }

        private static string GetFullName(IIoddParameterContentSource parent, IIoddItem ioddItem)
        {
            // Joins names with "/": parent "Process Data" and item "Temp" give "Process
            // Data/Temp". Buttons also append their button value's name, so two buttons on one
            // entry still get distinct names.
            var fullName = $"{(parent != null ? parent.FullName + "/" : string.Empty)}{ioddItem.Name}";

            if (ioddItem is IoddButtonViewModel buttonItem)
            {
                var buttonText = (buttonItem.MenuEntry as MenuButton)?.Value?.Name;
                if (buttonText != null)
                {
                    fullName = $"{fullName}/{buttonText}";
                }
            }

            return fullName;
        }

        private static void ReplaceProcessDataOut(
            IList<ISignalContentSource> signalSources,
            ITileContentSource pdoSource)
        {
            // PdOut
            var pdoSignalSource = new List<ISignalContentSource> { signalSources.First(x => x.Name == "PDO") };

            var pdoSources = pdoSource.Children.OfType<IIoddParameterContentSource>()
                .Select(
                    i =>
                        signalSources.FirstOrDefault(
                            x =>
                                x.Id == (i.IoddItem as IIoddParameterViewModel)?.UniqueId));

            pdoSignalSource.AddRange(pdoSources.Where(x => x != null));

            ReplaceParameterSourcesWithSignalSources(pdoSource, pdoSignalSource, pdoSource.Name);
        }

        private static void ReplaceProcessDataIn(
            IList<ISignalContentSource> signalSources,
            ITileContentSource pdiSource)
        {
            // PDIN
            var pdiSignalSource = new List<ISignalContentSource> { signalSources.First(x => x.Name == "PDI") };

            var pdiSources = pdiSource.Children.OfType<IIoddParameterContentSource>()
                .Select(
                    i =>
                        signalSources.FirstOrDefault(
                            x =>
                                x.Id == (i.IoddItem as IIoddParameterViewModel)?.UniqueId));

            pdiSignalSource.AddRange(pdiSources.Where(x => x != null));

            ReplaceParameterSourcesWithSignalSources(pdiSource, pdiSignalSource, pdiSource.Name);
        }

        /// <summary>
        /// Rebuilds a node's children from signals. Each signal is kept only if a current child has
        /// the same Name, and it takes that child's parent link, branch, active state and metadata.
        /// Children with no matching signal are dropped when the list is cleared. Since
        /// addRawSignals defaults to false, the raw PDI/PDO entry survives only if a child is named
        /// the same.
        /// </summary>
        private static void ReplaceParameterSourcesWithSignalSources(
            ITileContentSource node,
            List<ISignalContentSource> signals,
            string branchName,
            bool addRawSignals = false)
        {
            var parameterData = new List<ITileContentSource>();

            foreach (var signal in signals)
            {
                if (addRawSignals && (signal.Name == "PDI" || signal.Name == "PDO"))
                {
                    signal.Branch = branchName;
                    parameterData.Add(signal);
                    continue;
                }

                var matchingNode = node.Children.FirstOrDefault(c => c.Name == signal.Name);
                if (matchingNode != null)
                {
                    signal.Parent = node;
                    signal.Branch = matchingNode.Branch;
                    signal.IsActive = matchingNode.IsActive;

                    AddMetaDataToSignal(signal, matchingNode);
                    parameterData.Add(signal);
                }
            }

            node.Children.Clear();
            node.Children.AddValidRange(parameterData);
        }

        /// <summary>
        /// Source metadata wins per runtime type. For a target holding types A and B and a source
        /// holding A, the target's A is removed, B stays, and the source's A is added.
        /// </summary>
        private static void AddMetaDataToSignal(ISignalContentSource targetSignal, ITileContentSource source)
        {
            if (!(source is IHaveMetaData sourceWithMetaData))
            {
                return;
            }

            var sourceMetaDataTypes = sourceWithMetaData.MetaData.Select(x => x.GetType());
            // ToArray snapshots the matches, so the removals do not change the collection while it
            // is being enumerated.
            targetSignal.MetaData.Where(x => sourceMetaDataTypes.Contains(x.GetType()))
                        .ToArray().ForEach(x => targetSignal.MetaData.Remove(x));

            sourceWithMetaData.MetaData.ForEach(
                sourceMetaData =>
                    {
                        targetSignal.MetaData.Add(sourceMetaData);
                    });
        }
    }
}
