using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices.Can;

namespace Ralrarex.Common.Devices.CanOpen;

/// <summary>
/// A heartbeat (or boot-up) message of a node, with the state it reported.
/// </summary>
public class HeartBeatEvent : ICanOpenEvent
{
    public HeartBeatEvent(DateTime timeStamp, int nodeId, HeartBeat state, IEnumerable<CanFrame> canFrames)
    {
        TimeStamp = timeStamp;
        NodeId = nodeId;
        State = state;
        CanFrames = canFrames;
    }

    public DateTime TimeStamp { get; }

    public int NodeId { get; }

    public HeartBeat State { get; }

    public IEnumerable<CanFrame> CanFrames { get; }
}
