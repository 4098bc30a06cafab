/*
 * Creates a topology item view model for a device; Type identifies what it handles.
 */
using Ralrarex.Common.Devices;
using System;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology
{
    public interface ITopologyItemCreator
    {
        Type Type { get; }
        TopologyItemViewModel Create(IDevice device);
    }
}
