/*
 * Device factory that can also asynchronously check a connection to an IP-address endpoint.
 */
using System.Threading.Tasks;

// ReSharper disable once CheckNamespace
namespace Ralrarex.Common.Devices
{
    public interface IEthernetDeviceFactory : IDeviceFactory
    {
        Task<bool> CheckConnection(IpAddressConnectionParameters connectionParameters);
    }
}
