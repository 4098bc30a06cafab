using Ralrarex.Common.Import.CanOpen;

namespace Ralrarex.Common.Devices.CanOpen;

/// <summary>
/// The node ID a device answers at and the baud rate of its channel.
/// </summary>
public class CanOpenDeviceConfiguration : ICanOpenDeviceConfiguration
{
    public CanOpenDeviceConfiguration(int nodeId, BaudRate baudRate)
    {
        NodeId = nodeId;
        BaudRate = baudRate;
    }

    public int NodeId { get; }

    public BaudRate BaudRate { get; }
}
