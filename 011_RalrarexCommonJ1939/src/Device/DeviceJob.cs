/*
 * One immutable connect or disconnect request: bus address, device name and request time.
 */
using System;

namespace Ralrarex.Common.J1939.Device;

public class DeviceJob(byte address, ulong deviceName, DateTime timeStamp)
{
    public byte Address { get; } = address;

    public ulong DeviceName { get; } = deviceName;

    public DateTime TimeStamp { get; } = timeStamp;
}
