/*
 * Raises TopologyChanged, with no payload, whenever the topology changes.
 */
using System;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology
{
    public interface IChangeTopology
    {
        event EventHandler TopologyChanged;
    }
}
