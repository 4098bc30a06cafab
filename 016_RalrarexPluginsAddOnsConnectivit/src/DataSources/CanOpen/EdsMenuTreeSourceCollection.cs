/*
 * Builds the tree of tile sources for a CANopen-style device that has a description. A "PDO" root
 * holds the input signals from the signal-sources provider. An "SDO" root holds every device
 * variable, with composite variables expanded into their children. The tree is flattened once for
 * flat lookups, and ident sources are picked from it by ID prefix. The object subscribes to each
 * input signal's IsActiveChanged event so the matching source mirrors that state, and Dispose
 * removes the subscriptions again.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Signals;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Utils;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.CanOpen
{
    public class EdsMenuTreeSourceCollection : ITreeSourceCollection, IDisposable
    {
        /// <summary>
        /// Node IDs under the SDO root have the form "SDO/" followed by the variable ID, so only
        /// SDO variables whose IDs start with these strings are returned as ident sources.
        /// </summary>
        private const string DeviceNameIdPrefix = "SDO/1008_";
        private const string HardwareVersionIdPrefix = "SDO/1009_";
        private const string SoftwareVersionIdPrefix = "SDO/100A_";

        // Prefixes of variables IDs that should be available as global info sources
        private static readonly string[] DefaultDashboardGeneralInfoSourceIdPrefixes =
        {
            DeviceNameIdPrefix,
            HardwareVersionIdPrefix,
            SoftwareVersionIdPrefix,
        };

        private readonly ICanOpenDevice _sensor;
        private readonly ISignalSourcesProvider _signalSourcesProvider;
        private readonly IVariableSyncEngine _variableSyncEngine;

        /// <summary>
        /// These start out empty, so the getters return empty sequences when the sensor has no
        /// description. _rootNodes stays null in that case.
        /// </summary>
        private ITileContentSource[] _flatListOfSources = Array.Empty<ITileContentSource>();
        private ISignalContentSource[] _inputSignals = Array.Empty<ISignalContentSource>();
        private ISignalContentSource[] _outputSignals = Array.Empty<ISignalContentSource>();
        private ITileContentSource[] _rootNodes;
        /// <summary>
        /// Set by CreatePdoNodes. The event handler and Dispose both rely on it to find the
        /// subscribed input signals.
        /// </summary>
        private SignalSources _signalSources;

        public EdsMenuTreeSourceCollection(
            ICanOpenDevice sensor,
            IVariableSyncEngine variableSyncEngine,
            ISignalSourcesProvider signalSourcesProvider)
        {
            _sensor = sensor ?? throw new ArgumentNullException(nameof(sensor));
            _variableSyncEngine = variableSyncEngine ?? throw new ArgumentNullException(nameof(variableSyncEngine));
            // This is not null-checked, unlike the other two arguments, and CreatePdoNodes calls
            // it whenever the sensor has a description.
            _signalSourcesProvider = signalSourcesProvider;
            InitializeMenu();
        }

        /// <summary>
        /// Detaches the handler that CreatePdoNodes attached to each input signal, so the signals
        /// no longer hold references back to this object.
        /// </summary>
        public void Dispose()
        {
            if (_signalSources.InputSignals == null) return;

            foreach (var inputSignal in _signalSources.InputSignals)
            {
                ((IHaveIsActiveState)inputSignal.Signal).IsActiveChanged -= Signal_IsActiveChanged;
            }
        }

        public IEnumerable<ITileContentSource> GetSourceCollection()
        {
            return _flatListOfSources;
        }

        /// <summary>
        /// ToArray hands callers a copy, so changes they make cannot reach the stored array.
        /// </summary>
        public IEnumerable<ITileContentSource> GetOutputSources()
        {
            return _outputSignals.ToArray();
        }

        public IEnumerable<ITileContentSource> GetInputSources()
        {
            return _inputSignals.ToArray();
        }

        public IEnumerable<ITileContentSource> GetIdentSources()
        {
            return _flatListOfSources.Where(source => DefaultDashboardGeneralInfoSourceIdPrefixes.Any(infoSourceIdPrefix => source.Id.StartsWith(infoSourceIdPrefix)));
        }

        public IEnumerable<ITileContentSource> GetHierarchicalSourceCollection()
        {
            return _rootNodes;
        }

        private void InitializeMenu()
        {
            // PDO is built first so that _signalSources is set before any signal events can
            // arrive. The flat list is built from both roots together.
            if (_sensor.HasDescription)
            {
                var rootNodes = new List<ITileContentSource>
                {
                    CreatePdoNodes(),
                    CreateSdoSource()
                };

                _rootNodes = rootNodes.ToArray();
                _flatListOfSources = _rootNodes.GetFlatListOfSources().ToArray();
            }
        }

        /// <summary>
        /// Each input signal is re-parented under the PDO node and starts with its signal's current
        /// IsActive value. Outputs are always empty for this device type.
        /// </summary>
        private ITileContentSource CreatePdoNodes()
        {
            var parent = CreateCustomNodeContentSource("PDO");
            var inputSignals = new List<ISignalContentSource>();

            _signalSources = _signalSourcesProvider.GetSignalSources(_sensor);

            foreach (var inputSignal in _signalSources.InputSignals)
            {
                inputSignal.Parent = parent;
                inputSignal.IsActive = inputSignal.Signal.IsActive;
                inputSignal.Signal.IsActiveChanged += Signal_IsActiveChanged;

                parent.Children.Add(inputSignal);
                inputSignals.Add(inputSignal);
            }

            _inputSignals = inputSignals.ToArray();
            _outputSignals = System.Linq.Enumerable.Empty<ISignalContentSource>().ToArray();

            return parent;
        }

        /// <summary>
        /// Finds the content source whose Signal is the same object as the sender and copies the
        /// new IsActive value onto it. Events from unknown senders are ignored.
        /// </summary>
        private void Signal_IsActiveChanged(object sender, EventArgs e)
        {
            ISignalContentSource parent = _signalSources.InputSignals.FirstOrDefault(s => s.Signal == sender);
            if (parent is null || sender is not ISignal signal) return;
            parent.IsActive = signal.IsActive;
        }

        /// <summary>
        /// All top-level variables share one editor factory. A shared no-op update switch is also
        /// created here, but AddVariableToParent uses it only for composite variables.
        /// </summary>
        private ITileContentSource CreateSdoSource()
        {
            ITileContentSource parent = CreateCustomNodeContentSource("SDO");

            var cyclicUpdateSwitch = new NullCyclicUpdateSwitch();
            var valueEditorFactory = new ValueEditorFactory();

            foreach (var variable in _sensor.Variables)
            {
                AddVariableToParent(parent, variable, valueEditorFactory, cyclicUpdateSwitch);
            }

            return parent;
        }

        private ITileContentSource CreateCustomNodeContentSource(string name)
        {
            return new CustomNodeContentSource(name)
            {
                Id = name,
                FullName = name
            };
        }

        /// <summary>
        /// A composite variable gets a node of its own, and its children are added beneath it
        /// recursively. The children are called without a switch, so CreateNode gives each one its
        /// own CyclicUpdateSwitch. Plain variables also get a real switch, while a top-level
        /// composite keeps the no-op switch it was passed.
        /// </summary>
        private void AddVariableToParent(ITileContentSource parent, ISensorVariable variable, ValueEditorFactory valueEditorFactory, ICyclicUpdateSwitch cyclicUpdateSwitch = null)
        {
            if (variable is ISensorVariable<IEnumerable<ISensorVariable>> sourceVariable)
            {
                ITileContentSource parentNode = CreateNode(parent, variable, valueEditorFactory, cyclicUpdateSwitch);

                foreach (var child in sourceVariable.Value)
                {
                    AddVariableToParent(parentNode, child, valueEditorFactory);
                }
            }
            else
            {
                CreateNode(parent, variable, valueEditorFactory);
            }
        }

        private ITileContentSource CreateNode(ITileContentSource parent, ISensorVariable variable, ValueEditorFactory valueEditorFactory, ICyclicUpdateSwitch cyclicUpdateSwitch = null)
        {
            ValueViewModel ioddValueViewModel = valueEditorFactory.Create(variable, null, Access.ReadWrite, Array.Empty<DisplayFormat>());
            var ioddItem = new ParameterItem(variable, ioddValueViewModel);

            // IDs join parent and variable with "/", giving "SDO/X" for variable X. Below a
            // composite, the ID becomes "SDO/C/X".
            string newNodeId = string.IsNullOrEmpty(parent.Id) ? variable.Id : string.Join("/", parent.Id, variable.Id);
            var newNodeFullName = GetFullName(parent, ioddItem);

            ObservableCanOpenParameterContentSource tileContentSource = new(
                ioddItem, newNodeId, newNodeFullName, cyclicUpdateSwitch ?? new CyclicUpdateSwitch(_variableSyncEngine, variable),
                _sensor, variable)
            {
                Parent = parent,
                IsActive = true
            };

            parent.Children.Add(tileContentSource);
            return tileContentSource;
        }

        private static string GetFullName(ITileContentSource parent, IItemViewModel ioddItem)
        {
            // The display path mirrors the ID: a parent FullName of "SDO" and an item named N give
            // "SDO/N".
            return (parent != null ? parent.FullName + "/" : string.Empty) + ioddItem.Name;
        }
    }
}
