/*
 * Manages one Modbus TCP link to an IO-Link master. ConnectAsync opens a TcpClient, builds an
 * NModbus master over it, wraps that in a MasterApi initialized with the IP address, and caches
 * the API so that later calls return the same instance. DisconnectAsync closes the socket,
 * disposes the API and clears the cache, so the next ConnectAsync builds a fresh link. Both
 * methods run their blocking work on a thread-pool task.
 */
using System;
using System.Net.Sockets;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Utils;
using NModbus;

namespace Ralrarex.Plugins.IoLinkMasters.Comtrol
{
    public sealed class DeviceConnection : IIoLinkMasterConnection, IDeviceConnection
    {
        /// <summary>
        /// Milliseconds, used for both the receive and the send timeout of the socket.
        /// </summary>
        private const int TcpTimeout = 3000;
        private readonly IpAddressAndPortConnectionParameters _parameters;
        private static readonly ILogger Logger = Logger<DeviceConnection>.Create();

        private MasterApi _masterApi;
        private TcpClient _tcpClient;

        public DeviceConnection(IDeviceConnectionParameters connectionParameters)
        {
            // Only IP-and-port parameters are accepted. Anything else, including null, throws an
            // ArgumentException whose message is the parameter name.
            if (connectionParameters is IpAddressAndPortConnectionParameters parameters)
            {
                _parameters = parameters;
            }
            else
            {
                throw new ArgumentException(nameof(connectionParameters));
            }
        }

        public IDeviceConnectionParameters ConnectionParameters => _parameters;

        public async Task<IDeviceApi> ConnectAsync()
        {
            // Returns the cached API, so a repeated connect reuses the existing link until
            // DisconnectAsync clears it.
            if (_masterApi != null)
            {
                return _masterApi;
            }

            return await Task.Run(() =>
            {
                try
                {
                    // This TcpClient constructor connects synchronously, so an unreachable host
                    // fails here and goes to the catch block.
                    _tcpClient = new TcpClient(_parameters.IpAddress, _parameters.Port)
                    {
                        NoDelay = true,
                        ReceiveTimeout = TcpTimeout,
                        SendTimeout = TcpTimeout
                    };

                    var factory = new ModbusFactory();
                    var modbusMaster = factory.CreateMaster(_tcpClient);

                    // Only the construction of ModbusApi and MasterApi is wrapped in RetryHelper,
                    // with the argument 2 and this connection as context; the TCP connect above is
                    // not repeated.
                    var masterApi = RetryHelper.RetryOnException(2, () =>
                    {
                        var modbusApi = new ModbusApi(modbusMaster);
                        var masterInfoReader = new MasterInfoReader();
                        return new MasterApi(modbusApi, masterInfoReader);
                    }, this);

                    // Initialize runs before the API is cached, so a failure here leaves
                    // _masterApi null and ConnectAsync can try again.
                    masterApi.Initialize(_parameters.IpAddress);

                    _masterApi = masterApi;
                    return _masterApi;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, $"Error creating device with IP {_parameters.IpAddress}.");
                    // Closes the socket opened above, then rethrows so the awaiting caller sees
                    // the original exception.
                    _tcpClient?.Close();
                    throw;
                }
            });
        }

        public async Task DisconnectAsync()
        {
            if (_masterApi != null)
            {
                await Task.Run(() =>
                {
                    // The socket is closed before the API is disposed. Setting _masterApi to null
                    // lets a later ConnectAsync reconnect.
                    _tcpClient?.Close();
                    _masterApi.Dispose();
                    _masterApi = null;
                });
            }
        }
    }
}
