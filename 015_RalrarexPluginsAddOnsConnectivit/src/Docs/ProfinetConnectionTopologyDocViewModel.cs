/*
 * Topology diagram document paired with the Profinet device info page. It keeps the diagram
 * behaviour of its base class and only sets the title, the page it matches and which device
 * becomes ActiveDevice.
 */
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;
using Ralrarex.Plugins.AddOns.Connectivity.Pages;
using Caliburn.Micro;
using Ralrarex.Common.Devices.Profinet;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs;

public sealed class ProfinetConnectionTopologyDocViewModel : TopologyDiagramViewModel
{
    public ProfinetConnectionTopologyDocViewModel(IDeviceManager deviceManager,
        ITopologyItemsFactory topologyItemsFactory, IEventAggregator eventAggregator,
        IConfigurationService configurationService) : base(deviceManager,
        topologyItemsFactory, eventAggregator, configurationService)
    {
    }

    public override string DisplayName => "Profinet Device Connection";

    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        return item is ProfinetDeviceInfoPage;
    }

    public override void UpdateCurrentItem(IItemModelContainer item)
    {
        base.UpdateCurrentItem(item);
        // The base class handles the item first. A model that is not a DCP Profinet device leaves
        // ActiveDevice as it was.
        if (item.ItemModel is IDcpProfinetDevice device)
        {
            ActiveDevice = device;
        }
    }
}
