/*
 * Contract for stored device connections. One call creates connections from device factories and
 * found factory/parameter pairs and yields an int asynchronously. The other returns the connection
 * parameters stored for one factory full name.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ralrarex.Common.Devices
{
    public interface IHistoryConnectionHandler
    {
        Task<int> CreateConnectionsForDeviceFactories(IList<IDeviceFactory> deviceFactories, List<System.Tuple<IDeviceFactory, IDeviceConnectionParameters>> foundDevices);
        IList<IDeviceConnectionParameters> GetHistoryConnections(string deviceFactoryFullName);
    }
}
