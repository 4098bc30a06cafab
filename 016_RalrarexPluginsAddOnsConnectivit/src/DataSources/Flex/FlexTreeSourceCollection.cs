/*
 * Builds the tile-source tree for a Flex device that has a description. A "Measurement" root
 * collects the visible variables marked for cyclic update, and a "Parameters" root collects the
 * other visible variables. Composite variables are expanded recursively, and a root with no
 * children is left out. The tree is flattened once, ident sources are picked from it by ID prefix,
 * and this device type exposes no input or output signal sources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Flex.DeviceDescription;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Flex.Devices.MetaData;
using Ralrarex.Common.Flex.Utils;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.MetaData;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Utils;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.Flex
{
    public class FlexTreeSourceCollection : ITreeSourceCollection
    {
        private readonly IFlexSensor _sensor;
        private readonly IVariableSyncEngine _variableSyncEngine;

        private ITileContentSource[] _flatListOfSources;
        private ITileContentSource[] _rootNodes;

        public static readonly string MeasurementTabName = "Measurement";
        public static readonly string ParameterTabName = "Parameters";

        // Prefixes of variables IDs that should be available as global info sources
        private static readonly string[] DefaultDashboardGeneralInfoSourceIdPrefixes = 
        {
            ParameterTabName + "/ProductId",
            ParameterTabName + "/V",
        };


        public FlexTreeSourceCollection(IFlexSensor sensor, IVariableSyncEngine variableSyncEngine)
        {
            _sensor = sensor ?? throw new ArgumentNullException(nameof(sensor));
            _variableSyncEngine = variableSyncEngine ?? throw new ArgumentNullException(nameof(variableSyncEngine));
            InitializeMenu();
        }

        public IEnumerable<ITileContentSource> GetSourceCollection()
        {
            return _flatListOfSources;
        }

        public IEnumerable<ITileContentSource> GetOutputSources()
        {
            return System.Linq.Enumerable.Empty<ITileContentSource>();
        }

        public IEnumerable<ITileContentSource> GetInputSources()
        {
            return System.Linq.Enumerable.Empty<ITileContentSource>();
        }

        public IEnumerable<ITileContentSource> GetIdentSources()
        {
            // Empty if the sensor had no description, because the flat list is then never built.
            return (_flatListOfSources ?? Enumerable.Empty<ITileContentSource>()).Where(source => DefaultDashboardGeneralInfoSourceIdPrefixes.Any(infoSourceIdPrefix => source.Id.StartsWith(infoSourceIdPrefix)));
        }

        public IEnumerable<ITileContentSource> GetHierarchicalSourceCollection()
        {
            return _rootNodes;
        }

        private void InitializeMenu()
        {
            // Without a description both arrays stay null, and the getters that use them return
            // null or an empty sequence.
            if (_sensor.HasDescription)
            {
                // Measurement is added before Parameters, so when both tabs have children the tree
                // shows them in that order.
                var rootNodes = new List<ITileContentSource>();
                CreateSourceNodes(rootNodes, MeasurementTabName, true);
                CreateSourceNodes(rootNodes, ParameterTabName, false);
                _rootNodes = rootNodes.ToArray();
                _flatListOfSources = _rootNodes.GetFlatListOfSources().ToArray();
            }
        }

        private void CreateSourceNodes(List<ITileContentSource> rootNodes, string tabName, bool withCyclicUpdate)
        {
            ITileContentSource parent = CreateCustomNodeContentSource(tabName);
            
            // A new no-op switch and a new editor factory are created for each tab.
            var cyclicUpdateSwitch = new NullCyclicUpdateSwitch();
            var valueEditorFactory = new ValueEditorFactory();

            foreach (var variable in _sensor.Variables)
            {
                // A variable's cyclic-update flag is either true or false, so every variable that
                // is not hidden lands in exactly one of the two tabs.
                var variableVisibility = variable.Item.GetValue<VariableVisibilityMetaData, VariableVisibility>();
                var variableCyclicUpdate = variable.Item.GetValue<CyclicUpdateMetaData, bool>();

                if (variableVisibility == VariableVisibility.Hidden || variableCyclicUpdate != withCyclicUpdate)
                {
                    // Don't allow set the variables without visibility.
                    // Only variables for cyclic or acyclic update
                    continue;
                }
                // Only top-level composites receive the no-op switch. Plain variables and the
                // children of composites get their own CyclicUpdateSwitch in CreateNode.
                AddVariableToParent(parent, variable, valueEditorFactory, cyclicUpdateSwitch);

            }

            // An empty tab is dropped, so the tree has zero, one or two roots.
            if (parent.Children.Any())
            {
                rootNodes.Add(parent);
            }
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

            // Gives IDs such as "Parameters/X", which is the form the ident prefixes check
            // against.
            string newNodeId = string.IsNullOrEmpty(parent.Id) ? variable.Id : string.Join("/", parent.Id, variable.Id);
            var newNodeFullName = GetFullName(parent, ioddItem);

            ObservableFlexParameterContentSource tileContentSource = new ObservableFlexParameterContentSource(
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
            // A parent FullName of "Measurement" and an item named N give "Measurement/N".
            return (parent != null ? parent.FullName + "/" : string.Empty) + ioddItem.Name;
        }
    }
}
