namespace Ralrarex.Common.Devices.Can;

/// <summary>
/// Bus settings of a device on a CAN channel; each protocol adds its own (CANopen: node id and
/// baud rate).
/// </summary>
public interface ICanDeviceConfiguration
{
}
