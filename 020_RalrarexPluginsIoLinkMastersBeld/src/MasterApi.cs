/*
 * Implements the master-level API on top of the shared JSON base class. Initialize must run before
 * use: it verifies the vendor, records connection and master info, reads port modes and states,
 * and then creates eight PortApi objects with empty device images. Event timestamps from the
 * master are parsed by ConvertEventTime.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;

using Ralrarex.Common.IoLink.JsonIntegration;
using Ralrarex.Common.IoLink.JsonIntegration.IoLinkMasters;
using Ralrarex.Common.IoLink.JsonIntegration.IoLinkMasters.Scheduling;
using Ralrarex.Common.Logging;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

namespace Ralrarex.Plugins.IoLinkMasters.Belden
{
    public class MasterApi : JsonMasterApiBase, IHaveUserAuthentication
    {
        private static readonly ILogger Logger = Logger<MasterApi>.Create();

        /// <summary>
        /// Each instance gets its own Plugin, and an event filter that turns the master's time
        /// strings into DateTime values.
        /// </summary>
        public MasterApi(IJsonIoLinkApi api, IAuthenticationBehavior authenticationBehavior, IPortStateCheckScheduler? portStateCheckScheduler = null)
            : base(new Plugin(), api, authenticationBehavior, new JsonIoLinkEventFilter(ConvertEventTime), portStateCheckScheduler)
        {
        }

        /// <summary>
        /// Exposes the base class's behavior through the interface explicitly, so it is visible
        /// only through IHaveUserAuthentication.
        /// </summary>
        IAuthenticationBehavior IHaveUserAuthentication.AuthenticationBehavior => AuthenticationBehavior;

        public async Task Initialize(string ip, int vendorId)
        {
            if (ip is null)
            {
                throw new ArgumentNullException(nameof(ip));
            }

            // Runs first, so a device from another vendor fails before any other queries are made.
            await CheckMasterVendorId(vendorId);

            ConnectionInfo = new ConnectionInfo(ConnectionType.Ethernet, ip);
            MasterInfo = await _api.GetMasterInfo();
            var portModes = await InitPorts();
            await InitStates(portModes);

            // Default rate; DeviceConnection raises it to 50 after this returns.
            SamplePerSecond = 10;

            // Create Port objects when all the properties are available
            for (var i = 1; i <= 8; ++i)
            {
                var port = new PortApi(this, i, portModes[i - 1]);
                _ports.Add(port);
                _deviceImages.Add(i, new DeviceImage());
            }
        }

        private static DateTime ConvertEventTime(string time)
        {
            // Expects the month as an abbreviated English name and treats the value as UTC.
            if (DateTime.TryParseExact(time, "yyyy-MMM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var result))
            {
                return result;
            }

            Logger.Error($"Event time '{time}' couldn't convert to DateTime successfully.");
            // On a parse failure the error is logged and the current local time is used instead of
            // throwing.
            return DateTime.Now;
        }
    }
}
