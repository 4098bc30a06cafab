/*
 * Adapts the shared JSON master base to this master model. Initialize checks the vendor ID,
 * records the connection and master info, and reads the port modes and states. It then creates
 * eight ports, each with a device image. Initialize must complete before the ports are used.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.IoLink.JsonIntegration;
using Ralrarex.Common.IoLink.JsonIntegration.IoLinkMasters;
using Ralrarex.Common.IoLink.JsonIntegration.IoLinkMasters.Scheduling;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

namespace Ralrarex.Plugins.IoLinkMasters.CMxxx
{
    public class MasterApi : JsonMasterApiBase, IHaveUserAuthentication
    {
        public MasterApi(IJsonIoLinkApi api, IAuthenticationBehavior authenticationBehavior,
            IPortStateCheckScheduler portStateCheckScheduler = null)
            : base(new Plugin(), api, authenticationBehavior, new JsonIoLinkEventFilter(), portStateCheckScheduler)
        {
        }

        public async Task Initialize(string ip, int vendorId)
        {
            if (ip == null)
            {
                throw new ArgumentNullException(nameof(ip));
            }

            // The vendor check runs first, so a wrong device fails before any other state is set.
            await CheckMasterVendorId(vendorId);
            this.ConnectionInfo = new ConnectionInfo(ConnectionType.Ethernet, ip);
            this.MasterInfo = await this._api.GetMasterInfo();

            PortMode[] portModes = await InitPorts();
            await InitStates(portModes);

            SamplePerSecond = 10;

            // Ports are numbered 1 to 8, and port i takes portModes[i-1], so portModes must hold
            // at least eight entries.
            for (var i = 1; i <= 8; i++)
            {
                var port = new PortApi(this, i, portModes[i-1]);

                _ports.Add(port);
                _deviceImages.Add(i, new DeviceImage());
            }
        }

        IAuthenticationBehavior IHaveUserAuthentication.AuthenticationBehavior => base.AuthenticationBehavior;
    }
}
