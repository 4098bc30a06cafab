/*
 * Lets a device find reachable devices, either as parameter sets or as ready-made connections.
 */
namespace Ralrarex.Common.Devices
{
    public interface IDiscoverableDevice
    {
        Task<IEnumerable<IDeviceConnectionParameters>> Discover();

        Task<IEnumerable<IDeviceConnection>> DiscoverConnections();
    }
}
