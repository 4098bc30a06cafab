/*
 * Device-bound blob whose bytes are read asynchronously, with a flag for little-endian order.
 */
using System.Threading.Tasks;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public interface IBlobData : IDeviceAssignable
    {
        bool IsLittleEndian { get; }
        Task<byte[]> ReadBlobAsync();
    }
}
