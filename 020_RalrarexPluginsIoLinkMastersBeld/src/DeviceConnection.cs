/*
 * Manages one connection to a master reached by IP address and port. The constructor accepts only
 * IP-and-port parameters. ConnectAsync builds a JSON IO-Link API client, wraps it in Digest
 * authentication, initializes a MasterApi against the expected vendor ID and caches it.
 * DisconnectAsync disposes the cached MasterApi and clears it. The fields _iolinkApi and
 * _masterApi are the state these calls share; ConnectAsync must succeed before the cached
 * MasterApi exists.
 */
using System;
using System.Net;
using System.Threading.Tasks;

using Ralrarex.Common.Configuration.JsonIoLinkMaster;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.IoLink.JsonIntegration;
using Ralrarex.Common.IoLink.JsonIntegration.IoLinkMasters;

namespace Ralrarex.Plugins.IoLinkMasters.Belden
{
    public class DeviceConnection : IIoLinkMasterConnection
    {
        private readonly IAuthenticationCredentialService _authenticationCredentialService;
        private readonly IJsonIoLinkApiFactory _jsonIoLinkApiFactory;
        private readonly IpAddressAndPortConnectionParameters _parameters;
        private IJsonIoLinkApi? _iolinkApi;
        private MasterApi? _masterApi;

        public DeviceConnection(
            IDeviceConnectionParameters connectionParameters,
            IJsonIoLinkApiFactory jsonIoLinkApiFactory,
            IAuthenticationCredentialService authenticationCredentialService,
            IDeviceFactory deviceFactory)
        {
            _jsonIoLinkApiFactory = jsonIoLinkApiFactory;
            _authenticationCredentialService = authenticationCredentialService;

            if (connectionParameters is IpAddressAndPortConnectionParameters p)
            {
                _parameters = p;
                // Writes the factory onto the caller's parameters object itself, so anyone holding
                // that instance sees the change.
                _parameters.DeviceFactory = deviceFactory;
            }
            else
            {
                throw new ArgumentException(nameof(connectionParameters));
            }
        }

        public IDeviceConnectionParameters ConnectionParameters => _parameters;

        public async Task<IDeviceApi> ConnectAsync()
        {
            // Repeated connects return the same cached MasterApi without touching the network.
            if (_masterApi != null)
            {
                return _masterApi;
            }

            // Runs the setup on the thread pool, so the caller's context does not carry the
            // connection work.
            return await Task.Run(
                async () =>
                {
                    _iolinkApi = _jsonIoLinkApiFactory.Create(_parameters.IpAddress, _parameters.Port, 5);

                    var authenticationBehavior = new JsonIoLinkAuthenticationBehavior(_iolinkApi, _authenticationCredentialService, AuthenticationSchemes.Digest, _parameters.IpAddress, _parameters.Port);

                    var masterApi = new MasterApi(_iolinkApi, authenticationBehavior);
                    try
                    {
                        // Checks the vendor ID and loads master info and port state. If it throws,
                        // the client is disposed and the exception rethrown, and _masterApi stays
                        // null so a later call starts over.
                        await masterApi.Initialize(_parameters.IpAddress, Constants.VendorId);
                    }
                    catch
                    {
                        _iolinkApi.Dispose();
                        throw;
                    }

                    // Caches only after Initialize has succeeded, so a failed attempt leaves
                    // nothing half-built behind.
                    _masterApi = masterApi;

                    // Initialize sets the rate to 10, so this must come after it or the value 50
                    // would be overwritten.
                    _masterApi.SamplePerSecond = 50;
                    // Needs MasterInfo, which Initialize fills in, so the user credentials can
                    // only be set at this point.
                    authenticationBehavior.SetUserAuthentication(_masterApi.MasterInfo.Name, _masterApi.MasterInfo.SerialNumber);

                    return _masterApi;
                });
        }

        public async Task DisconnectAsync()
        {
            // Does nothing when never connected. Clearing the field lets the next ConnectAsync
            // build a new MasterApi.
            if (_masterApi != null)
            {
                await Task.Run(
                    () =>
                    {
                        _masterApi.Dispose();
                        _masterApi = null;
                    });
            }
        }
    }
}
