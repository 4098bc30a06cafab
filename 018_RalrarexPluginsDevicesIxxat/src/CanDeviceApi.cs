/*
 * Represents one opened CAN device as an ICanApi, holding its channel wrappers and the identity
 * read from the VCI device. CyclicTask polls each channel while the device is still listed. A
 * handler on IxxatLoader.DeviceListChanged clears that flag when the device disappears, after
 * which CyclicTask marks every channel as Error and throws. Both paths run under _lockObject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using Ixxat.Vci4;

namespace Ralrarex.Plugins.Devices.Ixxat
{
    public class CanDeviceApi : ICanApi
    {
        private readonly IEnumerable<CanChannelApi> _channelApis;
        private readonly object _lockObject = new object();
        /// <summary>
        /// Starts true and is rewritten on each device-list notification.
        /// </summary>
        private bool _isDeviceListed = true;

        public CanDeviceApi(
            IVciDevice device,
            IEnumerable<CanChannelApi> channels,
            string deviceName)
        {
            _channelApis = channels;
            ConnectionInfo = new ConnectionInfo(ConnectionType.Can, string.Empty);

            Name = deviceName ?? device.Description;
            // NUL padding is trimmed so this id compares equal to the ids in DeviceListChanged,
            // which are trimmed the same way.
            UniqueId = FormatUniqueId(device.UniqueHardwareId);
            HardwareVersion = device.HardwareVersion.ToString();
            FirmwareVersion = device.DriverVersion.ToString();
            Manufacturer = device.Manufacturer;

            IxxatLoader.DeviceListChanged += DeviceListChanged;
        }

        public string Name { get; }

        public string UniqueId { get; }

        public string HardwareVersion { get; }

        public string FirmwareVersion { get; }

        public string Manufacturer { get; }

        public ConnectionInfo ConnectionInfo { get; }

        public string PluginUniqueName => "Ixxat VCI4";
        public IEnumerable<ICanChannelApi> ChannelApis => _channelApis;

        public void CyclicTask()
        {
            lock (_lockObject)
            {
                foreach (var channelApi in _channelApis)
                {
                    if (_isDeviceListed)
                    {
                        channelApi.Trigger();
                    }
                    else
                    {
                        channelApi.State = DeviceState.Error;
                    }
                }

                if (!_isDeviceListed)
                {
                    // Thrown on every call while the device is absent, after all channel states
                    // have been set.
                    throw new Exception($"Device {Name} with id {UniqueId} has been removed.");
                }
            }
        }

        public void Dispose()
        {
            // Only unsubscribes; the channel objects are not disposed here.
            IxxatLoader.DeviceListChanged -= DeviceListChanged;
        }

        private string FormatUniqueId(object uniqueHardwareId)
        {
            return uniqueHardwareId.ToString().Trim('\0');
        }

        private void DeviceListChanged(object sender, DeviceListChangedEventArgs e)
        {
            lock (_lockObject)
            {
                // The flag becomes true again if a later list contains the device, so polling
                // resumes.
                _isDeviceListed = e.DeviceList.Any(d => FormatUniqueId(d.UniqueHardwareId) == UniqueId);
            }
        }
    }
}
