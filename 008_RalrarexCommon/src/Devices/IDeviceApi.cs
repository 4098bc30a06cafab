/*
 * Object that a connection's ConnectAsync returns, identified by a plugin unique name.
 */
namespace Ralrarex.Common.Devices
{
    public interface IDeviceApi
    {
        string PluginUniqueName { get; }
    }
}
