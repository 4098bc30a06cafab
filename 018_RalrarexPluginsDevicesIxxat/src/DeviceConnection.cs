/*
 * Finds the VCI device whose hardware id matches the stored parameters, opens its bus access layer
 * and builds a CanDeviceApi over channel 0. DisconnectAsync disposes what ConnectAsync created.
 * Both methods run their work on the thread pool.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Can;
using Ixxat.Vci4;

namespace Ralrarex.Plugins.Devices.Ixxat
{
    public sealed class DeviceConnection : ICanDeviceConnection
    {
        private readonly string _deviceName;
        private readonly CanConnectionParameters _parameters;
        private CanChannelApi _canChannelApi;
        private CanDeviceApi _canDeviceApi;
        private IVciDevice _device;

        public DeviceConnection(IDeviceConnectionParameters connectionParameters, string deviceName)
        {
            _deviceName = deviceName;
            switch (connectionParameters)
            {
                case CanConnectionParameters parameters:
                    _parameters = parameters;
                    break;
                default:
                    // Only CanConnectionParameters are accepted; the exception message is the
                    // parameter name.
                    throw new ArgumentException(nameof(connectionParameters));
            }
        }

        public IDeviceConnectionParameters ConnectionParameters => _parameters;

        public async Task<IDeviceApi> ConnectAsync()
        {
            return await Task.Run(() =>
            {
                foreach (var device in IxxatLoader.VciServer.DeviceManager.GetDeviceList())
                {
                    // Ids are compared as strings, and a device with a null id never matches. If a
                    // device yields no bus access layer, it is skipped and the search continues.
                    if (device is IVciDevice vciDevice && vciDevice.UniqueHardwareId?.ToString() == _parameters.UniqueHardwareId)
                    {
                        _device = vciDevice;
                        var busAccesses = vciDevice.OpenBusAccessLayer();
                        if (busAccesses != null)
                        {
                            // Only channel 0 is wrapped, however many channels the device offers.
                            _canChannelApi = new CanChannelApi(0, busAccesses);
                            _canDeviceApi = new CanDeviceApi(
                                vciDevice, new List<CanChannelApi>{_canChannelApi}, _deviceName);
                            return _canDeviceApi;
                        }
                    }
                }

                // Null when no listed device both matches and opens.
                return null;
            });
        }

        public async Task DisconnectAsync()
        {
            await Task.Run(() =>
            {
                // Disposes the device first, then the channel, which also disposes the bus access
                // layer, and then the device API's event subscription.
                _device?.Dispose();
                _canChannelApi?.Dispose();
                _canDeviceApi?.Dispose();
            });
        }
    }
}
