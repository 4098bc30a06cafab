/*
 * Prunes a topology list of view models down to what one active master, sensor or workstation
 * needs. Each entry point finds its active item, collects items to drop, reports dropped ports
 * through hiddenPortVms, removes the collected items from topologyItems and sets IsActive on the
 * active item. A port with both a parent and a child in the list is bypassed by re-parenting the
 * child to the port's parent. The master and sensor paths also dispose removed items except hidden
 * ports; the workstation path disposes nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.IoLink;
using MoreLinq;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology
{
    public static class TopologyItemsConfigurator
    {
        /// <summary>
        /// Keeps the given master, sensors whose ParentId is its Id, and those of its ports that
        /// lack a parent or child; throws ArgumentOutOfRangeException when no master view model
        /// wraps activeMaster.
        /// </summary>
        public static void ConfigureItemsForActiveMaster(IList<TopologyItemViewModel> topologyItems,
                                                         IIoLinkMaster activeMaster,
                                                         out IList<PortViewModel> hiddenPortVms)
        {
            var activeMasterVm = topologyItems.OfType<MasterViewModel>()
                                              .FirstOrDefault(masterVm => masterVm.IoLinkMaster == activeMaster);

            if (activeMasterVm == null)
            {
                throw new ArgumentOutOfRangeException($"Corresponding item for {activeMaster.Identity.Name} not found in {topologyItems}.");
            }

            var itemsToRemove = new List<TopologyItemViewModel>();
            foreach (var portVm in topologyItems.OfType<PortViewModel>())
            {
                // Ports of the active master are dropped only when a child hangs from them, which
                // re-parents that child to the master; ports of other masters are dropped
                // outright.
                if (portVm.ParentId == activeMasterVm.Id)
                {
                    AddPortToRemovalListIfSensorIsConnectedAndAdjustIDs(topologyItems, portVm, ref itemsToRemove);
                }
                else
                {
                    itemsToRemove.Add(portVm);
                }
            }

            itemsToRemove.AddRange(topologyItems.OfType<MasterViewModel>()
                                                .Where(masterVm => masterVm.Id != activeMasterVm.Id));
            itemsToRemove.AddRange(topologyItems.OfType<IoLinkSensorViewModel>()
                                                .Where(sensorVm => sensorVm.ParentId != activeMasterVm.Id));

            // Removed ports become hidden ports, which DisposeItemsExcept leaves undisposed.
            hiddenPortVms = new List<PortViewModel>(itemsToRemove.OfType<PortViewModel>());

            RemoveItems(topologyItems, itemsToRemove);
            DisposeItemsExcept(itemsToRemove, hiddenPortVms);
            activeMasterVm.IsActive = true;
        }

        /// <summary>
        /// Keeps only the given sensor and masters whose Id equals the sensor's ParentId, and
        /// removes every port. Throws ArgumentOutOfRangeException when no sensor view model wraps
        /// activeSensor.
        /// </summary>
        public static void ConfigureItemsForActiveSensor(IList<TopologyItemViewModel> topologyItems,
                                                         IIoLinkSensor activeSensor,
                                                         out IList<PortViewModel> hiddenPortVms)
        {
            var activeSensorVm = topologyItems.OfType<IoLinkSensorViewModel>()
                                              .FirstOrDefault(sensorVm => sensorVm.Sensor == activeSensor);

            if (activeSensorVm == null)
            {
                throw new ArgumentOutOfRangeException($"Corresponding item for {activeSensor.Identity.Name} not found in {topologyItems}.");
            }

            var itemsToRemove = new List<TopologyItemViewModel>();
            var portVm = topologyItems.OfType<PortViewModel>().FirstOrDefault(pvm => pvm.Id == activeSensorVm.ParentId);
            // Bypasses the sensor's own port, re-parenting its child to the port's parent before
            // every port is queued for removal below.
            AddPortToRemovalListIfSensorIsConnectedAndAdjustIDs(topologyItems, portVm, ref itemsToRemove);


            itemsToRemove.AddRange(topologyItems.OfType<MasterViewModel>()
                .Where(masterVm => masterVm.Id != activeSensorVm.ParentId));
            itemsToRemove.AddRange(topologyItems.OfType<IoLinkSensorViewModel>()
                                                .Where(sensorVm => sensorVm.Id != activeSensorVm.Id));
            itemsToRemove.AddRange(topologyItems.OfType<PortViewModel>());

            hiddenPortVms = new List<PortViewModel>(itemsToRemove.OfType<PortViewModel>());
            // Only removed ports whose ParentId matches the sensor's ParentId are reported as
            // hidden; other removed ports are disposed with the rest.
            hiddenPortVms = hiddenPortVms.Where(hiddenPortVm => hiddenPortVm.ParentId == activeSensorVm.ParentId).ToList();

            RemoveItems(topologyItems, itemsToRemove);
            DisposeItemsExcept(itemsToRemove, hiddenPortVms);
            activeSensorVm.IsActive = true;
        }

        /// <summary>
        /// Uses the first workstation in the list as the active item and throws
        /// ArgumentOutOfRangeException if there is none; masters and sensors are never removed
        /// here.
        /// </summary>
        public static void ConfigureItemsForActiveWorkstation(IList<TopologyItemViewModel> topologyItems,
            bool showEmptyPorts,
            out IList<PortViewModel> hiddenPortVms)
        {
            var activeWorkstationVm = topologyItems.OfType<WorkstationViewModel>().FirstOrDefault();
            if (activeWorkstationVm == null)
            {
                throw new ArgumentOutOfRangeException($"Workstation not found in {topologyItems}.");
            }

            var itemsToRemove = new List<TopologyItemViewModel>();
            foreach (var portVm in topologyItems.OfType<PortViewModel>())
            {
                // False means the port lacks a parent or a child; such a port is removed only when
                // showEmptyPorts is false.
                var isPortParentMissing = !AddPortToRemovalListIfSensorIsConnectedAndAdjustIDs(topologyItems, portVm, ref itemsToRemove);
                if (isPortParentMissing && !showEmptyPorts)
                {
                    itemsToRemove.Add(portVm);
                }
            }

            hiddenPortVms = new List<PortViewModel>(itemsToRemove.OfType<PortViewModel>());

            RemoveItems(topologyItems, itemsToRemove);

            activeWorkstationVm.IsActive = true;

        }

        /// <summary>
        /// Takes the first parent matching the port's ParentId and the first child whose ParentId
        /// is the port's Id; only when both exist is the child re-parented and the port queued,
        /// returning true.
        /// </summary>
        private static bool AddPortToRemovalListIfSensorIsConnectedAndAdjustIDs(IList<TopologyItemViewModel> topologyItems,
                                                                                    PortViewModel portVm,
                                                                                    ref List<TopologyItemViewModel> itemsToRemove)
        {
            var parent = topologyItems.FirstOrDefault(itemVm => itemVm.Id == portVm.ParentId);
            var child = topologyItems.FirstOrDefault(itemVm => itemVm.ParentId == portVm.Id);

            if (parent == null || child == null)
            {
                return false;
            }

            child.Parent = parent;
            itemsToRemove.Add(portVm);

            return true;
        }

        private static void AddPortToRemovalListIfPortIsFromAnotherMaster(MasterViewModel activeMaster,
                                                                          PortViewModel portVm,
                                                                          ref List<TopologyItemViewModel> itemsToRemove)
        {
            if (portVm.ParentId != activeMaster.Id)
            {
                itemsToRemove.Add(portVm);
            }
        }

        /// <summary>
        /// Non-port items cast to null and so are never found in itemsToNotDispose, which means
        /// every disposable non-port item is disposed.
        /// </summary>
        private static void DisposeItemsExcept(IList<TopologyItemViewModel> allItems,
                                               IList<PortViewModel> itemsToNotDispose)
        {
            allItems.OfType<IDisposable>()
                    .Where(item => !itemsToNotDispose.Contains(item as PortViewModel))
                    .ForEach(item => item.Dispose());
        }

        private static void RemoveItems(IList<TopologyItemViewModel> topologyItems,
                                        IList<TopologyItemViewModel> itemsToRemove)
        {
            itemsToRemove.ForEach(item => topologyItems.Remove(item));
        }
    }
}
