/*
 * Connection holding its parameters; ConnectAsync opens it and yields a device API, while
 * DisconnectAsync closes it.
 */
using System.Threading.Tasks;

// ReSharper disable once CheckNamespace
namespace Ralrarex.Common.Devices
{
    public interface IDeviceConnection
    {
        IDeviceConnectionParameters ConnectionParameters { get; }
        Task<IDeviceApi> ConnectAsync();
        Task DisconnectAsync();
    }
}
