using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.J1939.Import;

namespace Ralrarex.Common.J1939.Device.Interfaces;

/// <summary>
/// Bus settings of a J1939 node: the address it claimed and the bus speed.
/// </summary>
public interface IJ1939DeviceConfiguration : ICanDeviceConfiguration
{
    byte Address { get; }

    BaudRate? BaudRate { get; set; }
}
