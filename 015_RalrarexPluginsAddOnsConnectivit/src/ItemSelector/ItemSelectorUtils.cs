/*
 * Builds multi-line device tooltips whose lines are joined by newline characters.
 */
using Ralrarex.Common.Devices;

namespace Ralrarex.Plugins.AddOns.Connectivity.ItemSelector
{
    public class ItemSelectorUtils
    {
        /// <summary>
        /// Uses the identity's Name and UniqueId for the first two lines.
        /// </summary>
        public static string CreateTooltip(IIdentity identity, IDeviceConnectionParameters connectionParameters = null, string lastConnectionDate = null)
        {
            return CreateTooltip(identity.Name, identity.UniqueId, connectionParameters, lastConnectionDate);
        }

        /// <summary>
        /// The type and unique name lines are always present. A connection line is added for
        /// non-null parameters, then one port or IP line for the first type that matches, checked
        /// as USB COM port, IP address with port, then IP address only. A last-connection line is
        /// added when a date is given.
        /// </summary>
        public static string CreateTooltip(string name, string uniqueId, IDeviceConnectionParameters connectionParameters = null, string lastConnectionDate = null)
        {
            var type = "Type: " + name;
            var uniqueName = "\nUnique Name: " + uniqueId;
            var portOrIp = string.Empty;
            var connectionType = string.Empty;
            var lastConnection = string.Empty;
            if (connectionParameters != null)
            {
                connectionType = $"\nConnection: {connectionParameters.ConnectionType}";
            }

            if (connectionParameters is UsbComPortParameters cp)
            {
                portOrIp = "\nPort: " + cp.ComPort;
            }
            else if (connectionParameters is IpAddressAndPortConnectionParameters ipap)
            {
                portOrIp = $"\nIP address: {ipap.IpAddress}:{ipap.Port}";
            }
            else if (connectionParameters is IpAddressConnectionParameters ip)
            {
                portOrIp = "\nIP address: " + ip.IpAddress;
            }

            if (lastConnectionDate != null)
            {
                lastConnection = "\nLast Connection: " + lastConnectionDate;
            }

            return $"{type}{uniqueName}{connectionType}{portOrIp}{lastConnection}";
        }
    }
}
