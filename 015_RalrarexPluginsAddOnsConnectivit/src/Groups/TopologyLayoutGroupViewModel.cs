/*
 * Offers three DevExpress diagram layouts for the topology view and publishes a
 * TopologyLayoutUpdateEvent carrying the chosen DiagramLayoutKind whenever the selection is
 * assigned. The constructor selects Tree, so one event goes out at construction.
 */
using System.Collections.ObjectModel;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.AddOns.Connectivity.Events;
using Ralrarex.Plugins.AddOns.Connectivity.ItemSelector;
using Caliburn.Micro;
using DevExpress.Diagram.Core;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups
{
    public sealed class TopologyLayoutGroupViewModel : GroupContentViewModelBase
    {
        private readonly IEventAggregator _eventAggregator;
        private TopologyLayoutKind _selectedLayoutKind;

        public ObservableCollection<TopologyLayoutKind> TopologyLayoutKinds { get; } = new();

        public TopologyLayoutGroupViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;

            TopologyLayoutKinds.Add(new TopologyLayoutKind("Tree", DiagramLayoutKind.Tree));
            TopologyLayoutKinds.Add(new TopologyLayoutKind("Mindmap tree", DiagramLayoutKind.MindMapTree));
            TopologyLayoutKinds.Add(new TopologyLayoutKind("Tip-over tree", DiagramLayoutKind.TipOverTree));

            // Assigning through the property, not the field, publishes the initial Tree layout
            // right away.
            SelectedLayoutKind = TopologyLayoutKinds[0];
            SortingIndex = 0;
        }

        public override string DisplayName => "Layout";

        public TopologyLayoutKind SelectedLayoutKind
        {
            get => _selectedLayoutKind;
            set
            {
                // There is no equality check, so assigning the same layout again publishes another
                // update.
                _selectedLayoutKind = value;
                UpdateTopology();
            }
        }

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The group appears for the connected devices item, whatever the document.
            return item is ConnectedDevicesItem;
        }

        private void UpdateTopology()
        {
            // Only the DevExpress layout kind is sent; the display name stays in this view model.
            _eventAggregator.PublishOnCurrentThreadAsync(new TopologyLayoutUpdateEvent(SelectedLayoutKind.LayoutKind));
        }
    }
}
