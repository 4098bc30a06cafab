/*
 * Reads raw bytes asynchronously. IsLittleEndian tells callers the byte order of multi-byte
 * values.
 */
using System.Threading.Tasks;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;

public interface IBlobData : IDeviceAssignable
{
    bool IsLittleEndian { get; }

    Task<byte[]> ReadBlobAsync();
}
