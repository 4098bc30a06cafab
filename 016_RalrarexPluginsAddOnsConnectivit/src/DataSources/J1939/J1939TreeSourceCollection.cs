/*
 * Builds the dashboard's source tree for a J1939 device once, in the constructor: a "DBC Signals"
 * root filled from the signal provider and a "Parameters" root mirroring the device's variable
 * tree. Both roots are flattened into one list, which feeds the plain source listing and the
 * identification filter, while the signal nodes alone are kept as input sources. No output sources
 * are offered. Nothing is built for a device without a description.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.J1939.Device.Interfaces;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Utils;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.J1939
{
    public class J1939TreeSourceCollection : ITreeSourceCollection
    {
        /// <summary>
        /// Serves as both name and id of the parameter root, so every parameter node id starts with
        /// "Parameters/".
        /// </summary>
        public static readonly string ParameterTabName = "Parameters";

        /// <summary>
        /// Matched as id prefixes, not whole ids: a top-level variable with id "VendorName" gets id
        /// "Parameters/VendorName" and counts as identification info, as does anything under it.
        /// </summary>
        private static readonly string[] DefaultDashboardGeneralInfoSourceIdPrefixes = [
            $"{ParameterTabName}/ProductId",
            $"{ParameterTabName}/V",
        ];

        private readonly IJ1939Device _sensor;

        private readonly ISignalSourcesProvider _signalSourcesProvider;

        private readonly IVariableSyncEngine _variableSyncEngine;

        /// <summary>
        /// These arrays stay null when the device has no description, and in that case the getters
        /// below return null or an empty sequence.
        /// </summary>
        private ITileContentSource[] _flatListOfSources;

        private ISignalContentSource[] _inputSignals;

        private ITileContentSource[] _rootNodes;
        private SignalSources _signalSources;

        public J1939TreeSourceCollection(IJ1939Device sensor, IVariableSyncEngine variableSyncEngine, ISignalSourcesProvider signalSourcesProvider)
        {
            _sensor = sensor ?? throw new ArgumentNullException(nameof(sensor));
            _variableSyncEngine = variableSyncEngine ?? throw new ArgumentNullException(nameof(variableSyncEngine));
            _signalSourcesProvider = signalSourcesProvider;

            // Runs last because tree building reads the sensor, provider and sync engine fields
            // assigned above.
            InitializeMenu();
        }

        public IEnumerable<ITileContentSource> GetSourceCollection() => _flatListOfSources;

        public IEnumerable<ITileContentSource> GetOutputSources() => Enumerable.Empty<ITileContentSource>();

        /// <summary>
        /// Copies into a new array on each call, so callers can't alter the stored signal list.
        /// </summary>
        public IEnumerable<ITileContentSource> GetInputSources() => _inputSignals?.ToArray() ?? Enumerable.Empty<ITileContentSource>();

        public IEnumerable<ITileContentSource> GetIdentSources() => (_flatListOfSources ?? Enumerable.Empty<ITileContentSource>()).Where(source => DefaultDashboardGeneralInfoSourceIdPrefixes.Any(infoSourceIdPrefix => source.Id.StartsWith(infoSourceIdPrefix)));

        public IEnumerable<ITileContentSource> GetHierarchicalSourceCollection() => _rootNodes;

        private void InitializeMenu()
        {
            if (!_sensor.HasDescription)
            {
                return;
            }

            // DBC signals come first and parameters second. Building the DBC node also fills the
            // input signal list.
            var rootNodes = new List<ITileContentSource>
            {
                CreateDbcNodes(),
                CreateSourceNodes(ParameterTabName)
            };

            _rootNodes = rootNodes.ToArray();

            // Derived only after the roots are stored, so it covers both subtrees.
            _flatListOfSources = _rootNodes.GetFlatListOfSources().ToArray();
        }

        private ITileContentSource CreateDbcNodes()
        {
            var root = CreateCustomNodeContentSource("DBC Signals");

            var inputSignals = new List<ISignalContentSource>();
            // Kept in a field as well as walked here; only the input signals become child nodes.
            _signalSources = _signalSourcesProvider.GetSignalSources(_sensor);
            foreach (var signal in _signalSources.InputSignals)
            {
                signal.Parent = root;
                // Signal nodes take their active state from the underlying signal, whereas
                // parameter nodes are always marked active.
                signal.IsActive = signal.Signal.IsActive;
                root.Children.Add(signal);
                inputSignals.Add(signal);
            }

            _inputSignals = inputSignals.ToArray();

            return root;
        }

        private ITileContentSource CreateSourceNodes(string tabName)
        {
            var root = CreateCustomNodeContentSource(tabName);

            // since subtrees aren't updated cyclically, a no-op cyclic update switch is sufficient
            // here
            var nonCyclicUpdate = new NullCyclicUpdateSwitch();

            var valueEditorFactory = new ValueEditorFactory();
            foreach (var variable in _sensor.Variables)
            {
                AddVariableToParent(root, variable, valueEditorFactory, nonCyclicUpdate);
            }

            return root;
        }

        private ITileContentSource CreateCustomNodeContentSource(string name)
        {
            return new CustomNodeContentSource(name)
            {
                Id = name,
                FullName = name
            };
        }

        private void AddVariableToParent(ITileContentSource parent, ISensorVariable variable, ValueEditorFactory valueEditorFactory, ICyclicUpdateSwitch cyclicUpdateSwitch = null)
        {
            // A variable whose value is a sequence of variables becomes a node and is walked
            // recursively. The recursive call passes no switch, so nested nodes fall back to a
            // CyclicUpdateSwitch.
            if (variable is ISensorVariable<IEnumerable<ISensorVariable>> subTree)
            {
                var node = CreateNode(parent, variable, valueEditorFactory, cyclicUpdateSwitch);
                foreach (var subVariable in subTree.Value)
                {
                    AddVariableToParent(node, subVariable, valueEditorFactory);
                }
            }
            else
            {
                // Leaves are created without the caller's switch, so each one gets its own
                // CyclicUpdateSwitch even at top level.
                CreateNode(parent, variable, valueEditorFactory);
            }
        }

        private ITileContentSource CreateNode(ITileContentSource parent, ISensorVariable variable,
            ValueEditorFactory valueEditorFactory, ICyclicUpdateSwitch cyclicUpdateSwitch = null)
        {
            // The editor is created read-only, so parameter values can't be changed from the
            // dashboard.
            var valueViewModel = valueEditorFactory.Create(variable, null, Common.Import.DataItem.Access.ReadOnly);

            var item = new ParameterItem(variable, valueViewModel);

            // The parent's id is empty only for a parent without one. Parent "Parameters" and
            // variable "Speed" give "Parameters/Speed".
            var id = string.IsNullOrEmpty(parent.Id) ? variable.Id : string.Join("/", parent.Id, variable.Id);
            var name = GetFullName(parent, item);

            // Falls back to a switch bound to the sync engine and this variable when the caller
            // passes none.
            var node = new ObservableJ1939ParameterContentSource(item, id, name, cyclicUpdateSwitch ?? new CyclicUpdateSwitch(_variableSyncEngine, variable), _sensor, variable);
            node.Parent = parent;
            node.IsActive = true;
            parent.Children.Add(node);

            return node;
        }

        private static string GetFullName(ITileContentSource parent, IItemViewModel ioddItem)
        {
            // A null parent yields just the item name. Parent full name "Parameters" and item name
            // "Rate" give "Parameters/Rate".
            return (parent != null ? parent.FullName + "/" : string.Empty) + ioddItem.Name;
        }
    }
}
