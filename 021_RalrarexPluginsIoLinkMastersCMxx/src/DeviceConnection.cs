/*
 * Opens and closes a session with one IO-Link master that is reached by IP address and port. The
 * constructor accepts only IP-and-port parameters and attaches the creating factory to them.
 * ConnectAsync builds a JSON API client, wraps it with basic authentication and a MasterApi, and
 * initializes it. It then caches the result so that later calls return the same instance.
 * DisconnectAsync disposes the cached MasterApi and clears it, so the next ConnectAsync builds a
 * fresh client and master.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Ralrarex.Common.Configuration.JsonIoLinkMaster;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.IoLink.JsonIntegration;
using Ralrarex.Common.IoLink.JsonIntegration.IoLinkMasters;

namespace Ralrarex.Plugins.IoLinkMasters.CMxxx
{
    public class DeviceConnection : IIoLinkMasterConnection
    {
        private readonly IAuthenticationCredentialService _authenticationCredentialService;
        private readonly IJsonIoLinkApiFactory _jsonIoLinkApiFactory;
        private readonly IpAddressAndPortConnectionParameters _parameters;

        private IJsonIoLinkApi _iolinkApi;
        private MasterApi _masterApi;

        public DeviceConnection(IDeviceConnectionParameters connectionParameters,
            IJsonIoLinkApiFactory jsonIoLinkApiFactory, IAuthenticationCredentialService authenticationCredentialService,
            IDeviceFactory deviceFactory)
        {
            _jsonIoLinkApiFactory = jsonIoLinkApiFactory;
            _authenticationCredentialService = authenticationCredentialService;
            
            if (connectionParameters is IpAddressAndPortConnectionParameters parameters)
            {
                this._parameters = parameters;
                // The parameters keep a reference to the factory that created this connection.
                this._parameters.DeviceFactory = deviceFactory;
            }
            else
            {
                // Any other parameter type is rejected, so _parameters is never null after
                // construction.
                throw new ArgumentException("connectionParameters");
            }
        }

        public IDeviceConnectionParameters ConnectionParameters => this._parameters;

        public async Task<IDeviceApi> ConnectAsync()
        {
            if (this._masterApi != null)
            {
                return this._masterApi;
            }

            return await Task.Run(async () =>
            {
                this._iolinkApi = _jsonIoLinkApiFactory.Create(this._parameters.IpAddress, this._parameters.Port, 5);
                var authenticationBehavior = new JsonIoLinkAuthenticationBehavior(this._iolinkApi,
                    _authenticationCredentialService, AuthenticationSchemes.Basic, this._parameters.IpAddress,
                    this._parameters.Port);

                this._masterApi = new MasterApi(this._iolinkApi, authenticationBehavior, null);

                try
                {
                    // If initialization fails, the cache is cleared and the client is disposed
                    // before rethrowing. A later ConnectAsync then starts over instead of
                    // returning a half-initialized master.
                    await this._masterApi.Initialize(this._parameters.IpAddress, Constants.VendorId);
                }
                catch
                {
                    this._masterApi = null;
                    this._iolinkApi.Dispose();
                    throw;
                }

                // Initialize sets 10, and this later assignment replaces it, so a connected master
                // runs at 50.
                this._masterApi.SamplePerSecond = 50;
                // The credentials are keyed by the master's name and serial number, which exist
                // only after Initialize has read MasterInfo.
                authenticationBehavior.SetUserAuthentication(this._masterApi.MasterInfo.Name,
                    this._masterApi.MasterInfo.SerialNumber);
                return this._masterApi;
            });
        }

        public async Task DisconnectAsync()
        {
            if (this._masterApi != null)
            {
                await Task.Run(() =>
                {
                    this._masterApi.Dispose();
                    // Clearing the field lets ConnectAsync build a new master on the next call.
                    this._masterApi = null;
                });
            }
        }
    }
}
