using System;
using Ralrarex.Common.Devices;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology
{
    /// <summary>
    /// Represents a base instance for any topology item view model creator.
    /// </summary>
    /// <typeparam name="T">A device type.</typeparam>
    public abstract class TopologyItemCreator<T> : ITopologyItemCreator
    {
        /// <summary>
        /// Creates a <see cref="TopologyItemViewModel"/> instance.
        /// </summary>
        /// <param name="device">A device instance.</param>
        /// <returns>Instance of <see cref="TopologyItemViewModel"/>.</returns>
        public abstract TopologyItemViewModel Create(IDevice device);

        /// <summary>
        /// Gets the object Type.
        /// </summary>
        public Type Type => typeof(T);
    }
}
