/*
 * Builds and tears down the HTTP-based protocol stack for one IO-Link master at a given IP address
 * and port. ConnectAsync wires a transport, a serializer, a request handler, a correlation-id
 * provider and the IO-Link API into a MasterApi, then initializes it on a worker thread. The
 * result is cached, so later calls return the same instance. DisconnectAsync disposes the master
 * and the transport and clears both fields, so the next connect builds a fresh stack. Both methods
 * read and replace the shared _masterApi and _transport fields.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Plugins.IoLinkMasters.Zennetra.IoTProtocol;

namespace Ralrarex.Plugins.IoLinkMasters.Zennetra
{
    public class DeviceConnection : IIoLinkMasterConnection
    {
        private readonly IpAddressAndPortConnectionParameters _parameters;
        private IoTIoLinkApi? _iolinkApi;
        private MasterApi? _masterApi;

        private HttpTransport? _transport;
        public DeviceConnection(IDeviceConnectionParameters connectionParameters)
        {
            // Only IP-and-port parameters are accepted; anything else, including null, throws
            // ArgumentException, because a null reference never matches the type pattern.
            if (connectionParameters is IpAddressAndPortConnectionParameters p)
            {
                _parameters = p;
            }
            else
            {
                throw new ArgumentException(nameof(connectionParameters));
            }
        }

        public IDeviceConnectionParameters ConnectionParameters => _parameters;
        
        public async Task<IDeviceApi> ConnectAsync()
        {
            // A cached master means the stack is already up, so no second transport is created.
            if (_masterApi != null)
            {
                return _masterApi;
            }

            return await Task.Run(() =>
            {
                _transport = new HttpTransport(_parameters.IpAddress, _parameters.Port);
                var dataContract = new IoTSerializer();
                var handler = new RequestHandler(_transport, dataContract);
                var api = new IoTApi(handler, new IncrementingCorrelationIdProvider());
                _iolinkApi = new IoTIoLinkApi(api);
                var master = new MasterApi(_iolinkApi);

                // If initialization throws, the transport is disposed and cleared before
                // rethrowing, so _masterApi stays null and a retry starts from scratch.
                try
                {
                    master.Initialize(_parameters.IpAddress);
                }
                catch
                {
                    _transport?.Dispose();
                    _transport = null;
                    throw;
                }

                _masterApi = master;
                
                // Initialize sets SamplePerSecond to 5; it is overridden to 50 only after a
                // successful initialization.
                _masterApi.SamplePerSecond = 50;
                return _masterApi;
            });
        }

        public async Task DisconnectAsync()
        {
            // Disconnecting when never connected, or already disconnected, does nothing.
            if (_masterApi != null)
            {
                await Task.Run(() =>
                {
                    _masterApi.Dispose();
                    _masterApi = null;
                    _transport.Dispose();
                    _transport = null;
                });
            }
        }
    }
}
