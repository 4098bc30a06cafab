/*
 * Topology diagram document paired with the SDL sensor info page. It shares its title with the SDL
 * connection document and differs from it only in the page it matches and the model type it takes
 * as ActiveDevice.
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

public sealed class SdlSensorTopologyDocViewModel : TopologyDiagramViewModel
{
    public SdlSensorTopologyDocViewModel(IDeviceManager deviceManager,
        ITopologyItemsFactory topologyItemsFactory, IEventAggregator eventAggregator,
        IConfigurationService configurationService) : base(deviceManager,
        topologyItemsFactory, eventAggregator, configurationService)
    {
    }

    public override string DisplayName => "Lorsavo Direct Connection";

    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        return item is SdlSensorInfoPage;
    }

    public override void UpdateCurrentItem(IItemModelContainer item)
    {
        base.UpdateCurrentItem(item);
        // The match is on the SdlSensor class rather than an interface. Any other model keeps the
        // earlier ActiveDevice.
        if (item.ItemModel is SdlSensor sdlSensor)
        {
            ActiveDevice = sdlSensor;
        }
    }
}
