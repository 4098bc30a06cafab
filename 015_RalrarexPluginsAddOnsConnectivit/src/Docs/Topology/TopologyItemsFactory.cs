/*
 * Builds the view models shown in the topology diagram from the device tree under the workstation.
 * Create first checks that the active device lies in that tree. It then recursively makes one item
 * per device, with a fresh id and parent links, using the best-matching creator. Next it marks the
 * active device's item, keeps only its ancestors and descendants, disposes every clipped branch,
 * and folds port items into their parents. The flattened result is returned together with a
 * TopologyUpdateHandler over the kept branch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Utils;
using MoreLinq;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology
{
    /// <summary>
    /// Implementation of <see cref="ITopologyItemsFactory"/> .
    /// </summary>
    public class TopologyItemsFactory : ITopologyItemsFactory
    {
        /// <summary>
        /// Injected order decides which creator wins when several match within one stage of
        /// CreateViewModel.
        /// </summary>
        private readonly List<ITopologyItemCreator> _creators;
        private readonly IDeviceManager _deviceManager;
        private readonly IIdGenerator _idGenerator;

        /// <summary>
        /// Creates instance of the <see cref="TopologyItemsFactory"/>.
        /// </summary>
        public TopologyItemsFactory(IEnumerable<ITopologyItemCreator> creators, IIdGenerator idGenerator,
            IDeviceManager deviceManager)
        {
            _creators = creators.ToList();
            _idGenerator = idGenerator;
            _deviceManager = deviceManager;
        }

        /// <inheritdoc />
        public (IList<TopologyItemViewModel>, TopologyUpdateHandler) Create(IDevice activeDevice,
            bool showEmptyPorts = false)
        {
            // An active device outside the workstation's tree yields an empty list and a null
            // handler instead of an exception.
            if (!IEnumerableExtensions.GetSelfAndDescendants<IDevice>(_deviceManager.Workstation, x => x.SubDevices)
                .Contains(activeDevice))
            {
                return (new List<TopologyItemViewModel>(), null);
            }

            // The whole tree is built before filtering, so creators run for every device and
            // clipped items are disposed afterwards.
            var rootTopologyItem = CreateTopologyItemViewModelRecursive(_deviceManager.Workstation);
            // The returned list is the kept tree flattened, so every node reaches the caller, not
            // just the root, each carrying its Id and ParentId.
            var topologyUpdateHandler = FilterTopologyStructureForActiveDevice(rootTopologyItem, activeDevice,
                showEmptyPorts);
            // ReSharper disable once PossibleMultipleEnumeration
            return (new List<TopologyItemViewModel>(rootTopologyItem.GetSelfAndDescendants(x => x.Children)),
                topologyUpdateHandler);
        }

        private TopologyItemViewModel CreateTopologyItemViewModelRecursive(IDevice device)
        {
            var topologyItem = CreateViewModel(device);
            // Ids are drawn parent before children; the root's ParentId reads 0 because its Parent
            // stays null.
            topologyItem.Id = _idGenerator.Next();

            foreach (var subDevice in device.SubDevices)
            {
                var childTopologyItem = CreateTopologyItemViewModelRecursive(subDevice);
                // Parent links let GetActiveBranchItems climb from any item up to the root.
                childTopologyItem.Parent = topologyItem;
                topologyItem.Children.Add(childTopologyItem);
            }

            return topologyItem;
        }

        private TopologyItemViewModel CreateViewModel(IDevice device)
        {
            // Stages run in order: exact runtime type, direct base class, minimal interfaces, then
            // any assignable type. For example, a device of class B deriving from A, with creators
            // for A and for IDevice, gets the A creator at stage two, even if the IDevice creator
            // is listed first.
            var creator =
                // Search for exact type match.
                _creators.FirstOrDefault(c => device.GetType() == c.Type)
                ?? _creators.FirstOrDefault(c => device.GetType().BaseType == c.Type)
                // In case base class is not specified try find it automatically
                ?? _creators.FirstOrDefault(c => device.GetType().GetMinimalInterfaces().Contains(c.Type))
                // Search for any creator that supports current device type as last chance fallback
                ?? _creators.FirstOrDefault(c => c.Type.IsInstanceOfType(device));

            if (creator == null)
            {
                // One device without a matching creator aborts the whole build.
                throw new ArgumentException($"No {nameof(ITopologyItemCreator)} for {device}");
            }

            return creator.Create(device);
        }

        private static TopologyUpdateHandler FilterTopologyStructureForActiveDevice(
            TopologyItemViewModel rootTopologyItem, IDevice activeDevice, bool showEmptyPorts)
        {
            // Create has already checked that the device is in the tree, so this throws only if no
            // built item carries it as its Device.
            var activeItem = rootTopologyItem.GetSelfAndDescendants(x => x.Children)
                .FirstOrDefault(x => x.Device == activeDevice);

            if (activeItem == null)
            {
                throw new ArgumentOutOfRangeException($"Corresponding item for {activeDevice} was not found in topology items.");
            }

            activeItem.IsActive = true;

            // The branch is the active item with all its descendants plus its ancestors up to the
            // root; siblings of those ancestors fall outside it.
            var activeBranchItems = GetActiveBranchItems(activeItem);

            /* Remove any non-active device sub branches */
            ClipAndDisposeAllOtherBranches(activeBranchItems);

            /* Handle port view model specific settings */
            var allPortItems = activeBranchItems.OfType<PortViewModel>().ToArray();
            // An IO-Link master as the active device always shows its empty ports, whatever the
            // configuration flag says.
            showEmptyPorts |= activeDevice is IIoLinkMaster;
            HandlePortViewModels(allPortItems, showEmptyPorts);

            return new TopologyUpdateHandler(activeBranchItems);
        }

        private static void ClipAndDisposeAllOtherBranches(TopologyItemViewModel[] activePathVms)
        {
            activePathVms.ForEach(item =>
            {
                // Each kept item drops every child outside the branch, so ancestors lose their
                // other subtrees while the active item keeps all descendants; each removed subtree
                // is disposed item by item.
                item.Children.Except(activePathVms).ToArray().ForEach(obsoleteBranchNode =>
                {
                    item.Children.Remove(obsoleteBranchNode);
                    /* Recursively dispose obsolete view models */
                    obsoleteBranchNode.GetSelfAndDescendants(x => x.Children).OfType<IDisposable>()
                        .ForEach(x => x.Dispose());
                });
            });
        }

        private static void HandlePortViewModels(IEnumerable<PortViewModel> portViewModels, bool showEmptyPorts)
        {
            foreach (PortViewModel port in portViewModels)
            {
                bool emptyPort = port.Children
                    .None();
                // A port stays only if it has no parent, or is empty while empty ports are shown;
                // otherwise its children take its place. For example, children [P1, P2], with P1
                // holding sensors S1 and S2, become [S1, S2, P2]; an empty P2 with the flag off is
                // simply removed.
                if (port.Parent == null || emptyPort && showEmptyPorts)
                {
                    continue;
                }

                //Show Port - Sensor
                var portItem = port.Parent;
                var index = portItem.Children.IndexOf(port);
                portItem.Children.Remove(port);
                foreach (var portChildren in port.Children)
                {
                    portChildren.Parent = portItem;
                    portItem.Children.Insert(index++, portChildren);
                }
            }
        }

        private static TopologyItemViewModel[] GetActiveBranchItems(TopologyItemViewModel item)
        {
            // Union drops the second copy of the active item, which both sequences contain, so
            // each branch item appears once.
            return item.GetSelfAndDescendants(x => x.Children)
                .Union(item.GetSelfAndAncestors(x => x.Parent)).ToArray();
        }
    }
}
