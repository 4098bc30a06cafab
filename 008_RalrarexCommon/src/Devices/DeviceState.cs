/*
 * Connection condition of a device: offline, online or error.
 */
namespace Ralrarex.Common.Devices;

public enum DeviceState
{
    Offline,
    Online,
    Error,
}
