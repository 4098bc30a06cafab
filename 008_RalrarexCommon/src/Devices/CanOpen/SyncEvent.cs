using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices.Can;

namespace Ralrarex.Common.Devices.CanOpen;

/// <summary>
/// A SYNC message sent on a channel (it addresses no node: node ID 0).
/// </summary>
public class SyncEvent : ICanOpenEvent
{
    public SyncEvent(DateTime timeStamp, IEnumerable<CanFrame> canFrames)
    {
        TimeStamp = timeStamp;
        CanFrames = canFrames;
    }

    public DateTime TimeStamp { get; }

    public int NodeId => 0;

    public IEnumerable<CanFrame> CanFrames { get; }
}
