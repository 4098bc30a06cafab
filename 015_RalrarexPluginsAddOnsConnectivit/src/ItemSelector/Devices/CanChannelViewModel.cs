/*
 * Shows one CAN channel as a tree node whose children are the J1939 and CANopen devices found on
 * it. The constructor subscribes to DevicesChanged on each J1939 or CANopen manager it is given,
 * and Dispose removes the same handlers. Each handler ignores other channels, adds a child on
 * creation, and otherwise disposes and removes the matching child, under one shared lock. J1939
 * children stay ordered by address, while CANopen children are appended.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.J1939.Device;
using Ralrarex.Common.J1939.Device.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.ItemSelector.Devices
{
    public class CanChannelViewModel : ItemSelectorIconStringViewModel, IDisposable
    {
        private readonly IEnumerable<ICanDeviceManager> _canDeviceManagers;

        private readonly ICanChannel _channel;

        private readonly ICoreServices _coreServices;

        /// <summary>
        /// Shared by both handlers, so that the count snapshot, the change to Children and the
        /// expand check happen as one step per event.
        /// </summary>
        private readonly object _lockObject = new object();

        public CanChannelViewModel(ICanChannel channel, IEnumerable<ICanDeviceManager> canDeviceManagers, ICoreServices coreServices) : base(channel, channel.Identity.Name, coreServices.ResourceManager)
        {
            _channel = channel;
            _canDeviceManagers = canDeviceManagers;
            _coreServices = coreServices;
            // The suffix is set only here, so a later change in the channel's use does not update
            // the text.
            if (channel.IsAlreadyInUse)
            {
                Text = channel.Identity.Name + " (in use)";
            }

            SetDeviceDisplayIcons("Icon_CanChannel", "Icon_CanChannelActive", "ConnectivityPlugin");

            foreach (var manager in _canDeviceManagers)
            {
                // Managers of any other type get no handler, and Dispose repeats the same type
                // checks, so each subscription made here is undone.
                if (manager is J1939DeviceManager jDeviceManager)
                {
                    jDeviceManager.DevicesChanged += J1939DeviceManager_DevicesChanged;
                }
                else if (manager is CanOpenDeviceManager canOpenDeviceManager)
                {
                    canOpenDeviceManager.DevicesChanged += CanOpenDeviceManager_DevicesChanged;
                }
            }
        }

        public void Dispose()
        {
            foreach (var manager in _canDeviceManagers)
            {
                if (manager is J1939DeviceManager jDeviceManager)
                {
                    jDeviceManager.DevicesChanged -= J1939DeviceManager_DevicesChanged;
                }
                else if (manager is CanOpenDeviceManager canOpenDeviceManager)
                {
                    canOpenDeviceManager.DevicesChanged -= CanOpenDeviceManager_DevicesChanged;
                }
            }
        }

        private void J1939DeviceManager_DevicesChanged(object sender, J1939DeviceChangedEventArgs e)
        {
            if (e.CanChannel != _channel)
            {
                return;
            }

            lock (_lockObject)
            {
                var childrenCountSave = Children.Count;
                if (e.CanChannel == _channel)
                {
                    if (e.Event == J1939DeviceChangedEventArgs.J1939DeviceEvent.Created)
                    {
                        // The new child is placed where IsBeforeJ1939DeviceSortedByAddress says
                        // instead of being appended, and its text is the device identity's string
                        // form.
                        this.AddChildSorted(new J1939DeviceViewModel(_coreServices, e.Device, $"{e.Device.Identity}"), IsBeforeJ1939DeviceSortedByAddress);
                    }
                    else
                    {
                        // Any event other than Created counts as a removal: the child is found by
                        // comparing ItemModel with the event's device, and nothing changes when
                        // none matches.
                        var icm = Children.FirstOrDefault(c => c.ItemModel == e.Device);
                        if (icm != null)
                        {
                            (icm as IDisposable)?.Dispose();
                            Children.Remove(icm);
                        }
                    }
                }

                // Expands only on the step from zero to one child. For example, 0 → 1 expands,
                // while 1 → 2 or 1 → 0 leaves IsExpanded unchanged, so later devices do not reopen
                // a collapsed node.
                if (childrenCountSave == 0 && Children.Count == 1)
                {
                    IsExpanded = true;
                }
            }
        }

        private void CanOpenDeviceManager_DevicesChanged(object sender, CanOpenDeviceChangedEventArgs e)
        {
            lock (_lockObject)
            {
                var childrenCountSave = Children.Count;
                if (e.CanChannel == _channel)
                {
                    if (e.Event == CanOpenDeviceChangedEventArgs.CanOpenDeviceEvent.DeviceAdded)
                    {
                        // CANopen children are added in arrival order, and any event other than
                        // DeviceAdded removes the matching child.
                        Children.Add(new CanOpenDeviceViewModel(_coreServices, e.Device, $"{e.Device.Identity}"));
                    }
                    else
                    {
                        var icm = Children.FirstOrDefault(c => c.ItemModel == e.Device);
                        if (icm != null)
                        {
                            (icm as IDisposable)?.Dispose();
                            Children.Remove(icm);
                        }
                    }
                }

                if (childrenCountSave == 0 && Children.Count == 1)
                {
                    IsExpanded = true;
                }
            }
        }

        /// <summary>
        /// Returns true when the device to add has a strictly lower Configuration.Address than
        /// itemX's device: 5 against 12 gives true, and 12 against 12 gives false. It also returns
        /// true when the comparison cannot be made: either argument is null, itemX is not a
        /// J1939DeviceViewModel, or either ItemModel is not an IJ1939Device.
        /// </summary>
        public static bool IsBeforeJ1939DeviceSortedByAddress(IItemSelectorItemViewModel j1939DeviceViewModelToAdd,
       IItemSelectorItemViewModel itemX)
        {
            if (itemX == null || j1939DeviceViewModelToAdd == null)
            {
                return true;
            }

            if (!(itemX is J1939DeviceViewModel jDevice))
            {
                return true;
            }

            if (jDevice.ItemModel is IJ1939Device dx && j1939DeviceViewModelToAdd.ItemModel is IJ1939Device dToAdd)
            {
                return dToAdd.Configuration.Address <
                       dx.Configuration.Address;
            }

            return true;
        }
    }
}
