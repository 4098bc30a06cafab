/*
 * Stores a device address that is fixed once constructed, and a baud rate that can later be
 * changed or set to null.
 */
using Ralrarex.Common.J1939.Device.Interfaces;
using Ralrarex.Common.J1939.Import;

namespace Ralrarex.Common.J1939.Device
{
    public class J1939DeviceConfiguration(byte address, BaudRate baudRate) : IJ1939DeviceConfiguration
    {
        public byte Address { get; } = address;
        public BaudRate? BaudRate { get; set; } = baudRate;
    }
}
