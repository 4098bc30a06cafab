using System;
using Ralrarex.Common.Import.CanOpen;

namespace Ralrarex.Common.Devices.CanOpen.NodeHistory;

/// <summary>
/// A node that was connected once: when, under which node id and name, and at which baud rate.
/// </summary>
public class NodeHistoryItem
{
    public NodeHistoryItem(DateTime timeStamp, int nodeId, string deviceName, BaudRate baudRate)
    {
        TimeStamp = timeStamp;
        NodeId = nodeId;
        DeviceName = deviceName;
        BaudRate = baudRate;
    }

    public DateTime TimeStamp { get; }

    public int NodeId { get; }

    public string DeviceName { get; }

    public BaudRate BaudRate { get; }
}
