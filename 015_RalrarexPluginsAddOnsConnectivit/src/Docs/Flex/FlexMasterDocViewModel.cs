/*
 * Shows the topology diagram for Flex masters and is offered for FlexMasterPage items.
 * UpdateCurrentItem makes any IFlexMaster model the diagram's active device.
 */
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;
using Ralrarex.Plugins.AddOns.Connectivity.Pages;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Flex
{
    public class FlexMasterDocViewModel : TopologyDiagramViewModel
    {
        public FlexMasterDocViewModel(IDeviceManager deviceManager, ITopologyItemsFactory topologyItemsFactory, IEventAggregator eventAggregator, IConfigurationService configurationService)
            :base(deviceManager, topologyItemsFactory, eventAggregator, configurationService)
        {
            DisplayName = "Flex";
        }

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is FlexMasterPage;
        }

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);

            // Models that are not IFlexMaster keep the previous ActiveDevice unchanged.
            if (item.ItemModel is IFlexMaster flexMaster)
            {
                ActiveDevice = flexMaster;
            }
        }
    }
}
