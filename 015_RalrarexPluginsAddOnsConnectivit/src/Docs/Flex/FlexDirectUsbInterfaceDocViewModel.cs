/*
 * Shows the topology diagram for a Flex master connected directly over USB, and is offered only
 * for FlexUsbDeviceInfoPage items. Selecting a directly connected IFlexMaster makes it the
 * diagram's active device.
 */
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;
using Ralrarex.Plugins.AddOns.Connectivity.Pages;
using Caliburn.Micro;
using SharpPcap.LibPcap;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Flex
{
    public class FlexDirectUsbInterfaceDocViewModel : TopologyDiagramViewModel
    {
        public FlexDirectUsbInterfaceDocViewModel(IDeviceManager deviceManager, ITopologyItemsFactory topologyItemsFactory, IEventAggregator eventAggregator, IConfigurationService configurationService)
            : base(deviceManager, topologyItemsFactory, eventAggregator, configurationService)
        {
            DisplayName = "Flex Direct USB";
        }

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is FlexUsbDeviceInfoPage;
        }

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);

            // A master that is not directly connected, or a model of another type, leaves
            // ActiveDevice as it was.
            if (item.ItemModel is IFlexMaster flexMaster && flexMaster.DirectlyConnected)
            {
                ActiveDevice = flexMaster;
            }
        }
    }
}
