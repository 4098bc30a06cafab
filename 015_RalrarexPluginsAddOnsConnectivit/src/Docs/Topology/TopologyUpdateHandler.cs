/*
 * Relays topology-change notices from a fixed set of item view models as one UpdateNeeded event.
 * The constructor hooks TopologyChanged on each item implementing IChangeTopology.
 * DisposeOldViewModels unhooks those same items, then disposes the disposable ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MoreLinq;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology
{
    /// <summary>
    /// Handle topology items update
    /// </summary>
    public class TopologyUpdateHandler
    {
        private readonly TopologyItemViewModel[] _topologyItemViewModels;

        public TopologyUpdateHandler(IEnumerable<TopologyItemViewModel> topologyViewModels)
        {
            // Copying to an array means the items unhooked and disposed later are exactly those
            // hooked now.
            _topologyItemViewModels = topologyViewModels.ToArray();

            _topologyItemViewModels.OfType<IChangeTopology>().ForEach(x =>
            {
                x.TopologyChanged += TopologyItemViewModelOnTopologyChanged;
            });
        }

        /// <summary>
        /// Indicates that update of whole topology is needed.
        /// </summary>
        public event EventHandler UpdateNeeded;

        public void DisposeOldViewModels()
        {
            _topologyItemViewModels.OfType<IChangeTopology>().ForEach(x =>
            {
                x.TopologyChanged -= TopologyItemViewModelOnTopologyChanged;
            });
            _topologyItemViewModels.OfType<IDisposable>().ForEach(x => x.Dispose());
        }

        private void TopologyItemViewModelOnTopologyChanged(object sender, EventArgs e)
        {
            // The sender item is not passed on; listeners only learn that some item changed.
            UpdateNeeded?.Invoke(this, EventArgs.Empty);
        }
    }
}
