/*
 * Describes a device connection by its type, where Unknown is the zero value and so the default,
 * plus name and info strings.
 */
namespace Ralrarex.Common.PluginInterfaces.IoLinkMaster
{
    public enum ConnectionType
    {
        Unknown,
        Ethernet,
        Usb,
        Wifi,
        Can,
    }

    public interface IConnectionInfo
    {
        ConnectionType ConnectionType { get; }

        string Name { get; }

        string Info { get; }
    }
}
