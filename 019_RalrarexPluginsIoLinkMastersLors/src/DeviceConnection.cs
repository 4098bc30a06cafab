/*
 * Connects to the IO-Link master over a USB COM port and hands out the resulting device API.
 * ConnectAsync builds a stack off the calling thread: it opens the transport, wraps it in an Smi
 * client, then wraps that in a MasterApi. The MasterApi instance is cached, so repeated connects
 * reuse it until DisconnectAsync tears the stack down. If any step fails, the transport is closed
 * and the optional failure callback runs before the exception is rethrown.
 */
using System;
using System.Threading.Tasks;
using Lorsavo.Common.Utils.Endianness;
using Lorsavo.Smi.SmiClientLibrary.Application;
using Lorsavo.Smi.SmiClientLibrary.Transport;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.IoLink.Configuration;

namespace Ralrarex.Plugins.IoLinkMasters.Lorsavo
{
    /// <summary>
    /// Accepts only UsbComPortParameters; any other parameter type makes the constructor throw
    /// ArgumentException.
    /// </summary>
    public sealed class DeviceConnection : IIoLinkMasterConnection
    {
        private readonly PortsConfiguration _portsConfiguration;
        private readonly Func<Task> _connectFailedAction;
        private readonly UsbComPortParameters _parameters;
        private Smi _iolinkApi;
        private MasterApi _masterApi;
        private ITransport _transport;

        public DeviceConnection(IDeviceConnectionParameters connectionParameters,
            PortsConfiguration portsConfiguration, Func<Task> connectFailedAction = null)
        {
            _portsConfiguration = portsConfiguration;
            _connectFailedAction = connectFailedAction;
            if (connectionParameters is UsbComPortParameters usbComPortParameters)
            {
                _parameters = usbComPortParameters;
            }
            else
            {
                throw new ArgumentException(nameof(connectionParameters));
            }
        }

        public IDeviceConnectionParameters ConnectionParameters => _parameters;

        public async Task<IDeviceApi> ConnectAsync()
        {
            // Returns the cached API, so a second call does not open the COM port again while a
            // connection is live.
            if (_masterApi != null)
            {
                return _masterApi;
            }

            return await Task.Run(async () =>
            {
                try
                {
                    // The master speaks SMI in host (little-endian) byte order, as the plugin's own copy of
                    // the client read it.
                    _transport = new Transport(_parameters.ComPort, new LittleEndianConverter());
                    _transport.Open();
                    _iolinkApi = new Smi(_transport, true);
                    // The MasterApi constructor already queries firmware info from the device, so
                    // a master that does not answer also ends up in the catch below.
                    _masterApi = new MasterApi(_iolinkApi, _portsConfiguration);
                    return _masterApi;
                }
                catch (Exception)
                {
                    // Closing the transport releases the COM port so that a later retry can open
                    // it again.
                    _transport?.Close();
                    _transport = null;

                    if (_connectFailedAction != null)
                    {
                        // The factory passes a callback that publishes the failed-firmware-update
                        // check, so a connect failure can lead to the recovery prompt.
                        await _connectFailedAction();
                    }

                    throw;
                }
            });
        }

        public async Task DisconnectAsync()
        {
            await Task.Run(() =>
            {
                _masterApi?.Dispose();
                _iolinkApi?.Dispose();
                _transport?.Close();
                // Clearing the cached API makes the next ConnectAsync build a fresh stack instead
                // of returning the disposed one.
                _masterApi = null;
            });
        }
    }
}
