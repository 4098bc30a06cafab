/*
 * Topology diagram document for the topology configuration page. It passes its services to the
 * diagram base class and sets only the title. It does not override UpdateCurrentItem and never
 * sets ActiveDevice itself.
 */
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;
using Ralrarex.Plugins.AddOns.Connectivity.Pages;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs;

public sealed class WorkstationConnectionTopologyDocViewModel : TopologyDiagramViewModel
{
    public WorkstationConnectionTopologyDocViewModel(IDeviceManager deviceManager,
        ITopologyItemsFactory topologyItemsFactory, IEventAggregator eventAggregator,
        IConfigurationService configurationService) : base(deviceManager,
        topologyItemsFactory, eventAggregator, configurationService)
    {
    }

    public override string DisplayName => "Connection Topology";

    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        // Only the topology configuration page selects this document.
        return item is TopologyConfigurationPage;
    }
}
