/*
 * Topology diagram document paired with the SDL device info page. It keeps the diagram behaviour
 * of its base class and only sets the title, the page it matches and which interface becomes
 * ActiveDevice.
 */
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Sdl.Devices;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;
using Ralrarex.Plugins.AddOns.Connectivity.Pages;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs;

public sealed class SdlConnectionTopologyDocViewModel : TopologyDiagramViewModel
{
    public SdlConnectionTopologyDocViewModel(IDeviceManager deviceManager,
        ITopologyItemsFactory topologyItemsFactory, IEventAggregator eventAggregator,
        IConfigurationService configurationService) : base(deviceManager,
        topologyItemsFactory, eventAggregator, configurationService)
    {
    }

    public override string DisplayName => "Lorsavo Direct Connection";

    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        return item is SdlDeviceInfoPage;
    }

    public override void UpdateCurrentItem(IItemModelContainer item)
    {
        base.UpdateCurrentItem(item);
        // Only an SDL interface model becomes ActiveDevice. Any other model keeps the previous
        // one, after the base class has handled the item.
        if (item.ItemModel is ISdlInterface sdlInterface)
        {
            ActiveDevice = sdlInterface;
        }
    }
}
