/*
 * Builds topology items for the active device, optionally including empty ports, together with
 * their update handler.
 */
using Ralrarex.Common.Devices;
using System.Collections.Generic;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology
{
    public interface ITopologyItemsFactory
    {
        (IList<TopologyItemViewModel> topologyItems, TopologyUpdateHandler topologyUpdateHandler) Create(IDevice? activeDevice, bool showEmptyPorts);
    }
}
