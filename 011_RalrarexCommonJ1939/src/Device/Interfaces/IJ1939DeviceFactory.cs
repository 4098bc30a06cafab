using Ralrarex.Common.J1939.Protocol.Transport;

namespace Ralrarex.Common.J1939.Device.Interfaces;

public interface IJ1939DeviceFactory
{
    /// <summary>
    /// Builds the device of an identified node at the configured address on the given transport.
    /// </summary>
    J1939Device CreateDevice(ITransportLayer transportLayer, J1939DeviceIdentity identity,
        J1939DeviceConfiguration configuration);
}
