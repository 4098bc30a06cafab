namespace Ralrarex.Common.PluginInterfaces.IoLinkMaster
{
    /// <summary>
    /// How a device is reached: the link type and, for Ethernet, its IP address.
    /// </summary>
    public class ConnectionInfo
    {
        public ConnectionInfo(ConnectionType connectionType, string ipAddress = "")
        {
            ConnectionType = connectionType;
            IpAddress = ipAddress;
        }

        public ConnectionType ConnectionType { get; }

        public string IpAddress { get; }
    }
}
