/*
 * Offers a single action that disconnects every sub-device on the current CAN channel. CANopen and
 * J1939 devices are disconnected through their own managers. ButtonsEnabled is re-announced
 * whenever either manager reports a device change and after each disconnect run. The CANopen
 * subscription lasts from construction to Dispose. The J1939 subscription is tied to the channel
 * manager of the current channel and moves when the channel changes.
 */
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.J1939.Device;
using Ralrarex.Common.J1939.Device.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.AddOns.Connectivity.Docs;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Can
{
    public sealed class CanDeviceDisconnectViewModel : GroupContentViewModelBase
    {
        private readonly ICanOpenDeviceManager _canOpenDeviceManager;
        private readonly IJ1939DeviceManager _j1939DeviceManager;
        private ICanChannel _canChannel;
        private IJ1939ChannelManager _j1939ChannelManager;

        public CanDeviceDisconnectViewModel(
            ICanOpenDeviceManager canOpenDeviceManager,
            IJ1939DeviceManager j1939DeviceManager)
        {
            DisplayName = "Disconnect";
            _canOpenDeviceManager = canOpenDeviceManager;
            _j1939DeviceManager = j1939DeviceManager;
            _canOpenDeviceManager.DevicesChanged += CanOpenDeviceManager_DevicesChanged;
        }

        public override int SortingIndex => 4;

        /// <summary>
        /// Count() enumerates the sub-devices on every read. With no channel, the null-conditional
        /// gives null, which is not equal to 0, so the result is true.
        /// </summary>
        public bool ButtonsEnabled => _canChannel?.SubDevices.Count() != 0;

        /// <summary>
        /// async void, so callers cannot await it and exceptions are not returned to them. The
        /// sub-device sequence is captured before the worker starts, and devices of any other type
        /// are skipped by the switch.
        /// </summary>
        public async void DisconnectAll()
        {
            var devicesToDisconnect = _canChannel?.SubDevices;
            if (devicesToDisconnect is null)
            {
                return;
            }

            await Task.Run(() =>
            {
                foreach (var device in devicesToDisconnect)
                {
                    switch (device)
                    {
                        case ICanOpenDevice canOpenDevice:
                            _canOpenDeviceManager.DisconnectDevice(canOpenDevice);
                            break;
                        case IJ1939Device j1939Device:
                            _j1939DeviceManager.DisconnectDevice(j1939Device);
                            break;
                    }
                }
            });

            // Runs after the worker finishes, so the button state is read once the disconnects are
            // done.
            NotifyOfPropertyChange(nameof(ButtonsEnabled));
        }

        public override void Dispose()
        {
            _canOpenDeviceManager.DevicesChanged -= CanOpenDeviceManager_DevicesChanged;

            // The J1939 manager exists only after a channel was set, hence the null check.
            if (_j1939ChannelManager is not null)
            {
                _j1939ChannelManager.DevicesChanged -= J1939DeviceManagerDevicesChanged;
            }

            base.Dispose();
        }

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);

            if (item.ItemModel is not ICanChannel canChannel)
            {
                return;
            }

            // Unsubscribes from the previous channel's J1939 manager before replacing it, so
            // events from an old channel no longer reach this view model.
            if (_j1939ChannelManager is not null)
            {
                _j1939ChannelManager.DevicesChanged -= J1939DeviceManagerDevicesChanged;
            }

            _canChannel = canChannel;

            // The J1939 manager supplies a separate channel manager per channel, and its device
            // events drive ButtonsEnabled.
            _j1939ChannelManager = _j1939DeviceManager.GetChannelManagerForChannel(_canChannel);
            _j1939ChannelManager.DevicesChanged += J1939DeviceManagerDevicesChanged;

            NotifyOfPropertyChange(nameof(ButtonsEnabled));
        }

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is CanChannelTopologyDocViewModel;
        }

        private void J1939DeviceManagerDevicesChanged(object sender, J1939DeviceChangedEventArgs e)
        {
            NotifyOfPropertyChange(nameof(ButtonsEnabled));
        }

        private void CanOpenDeviceManager_DevicesChanged(object sender, CanOpenDeviceChangedEventArgs e)
        {
            NotifyOfPropertyChange(nameof(ButtonsEnabled));
        }
    }
}
