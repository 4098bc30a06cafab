/*
 * Records one NMT command with its time, the addressed node and the frames that carried it, and
 * wraps it in the arguments of NmtEventOccurred.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices.CanOpen;

namespace Ralrarex.Common.Devices.Can;

/// <summary>
/// An NMT command seen on a channel; node id 0 addresses all nodes.
/// </summary>
public class NmtEvent : ICanOpenEvent
{
    public NmtEvent(DateTime timeStamp, int nodeId, CanOpenNmt nmtState, IEnumerable<CanFrame> canFrames)
    {
        TimeStamp = timeStamp;
        NodeId = nodeId;
        NmtState = nmtState;
        CanFrames = canFrames;
    }

    public DateTime TimeStamp { get; }

    public int NodeId { get; }

    /// <summary>
    /// In events from CanOpenChannelNmtManager this holds the command that was sent.
    /// </summary>
    public CanOpenNmt NmtState { get; }

    public IEnumerable<CanFrame> CanFrames { get; }
}

public class NmtEventOccurredEventArgs : EventArgs
{
    public NmtEventOccurredEventArgs(NmtEvent nmtEvent)
    {
        NmtEvent = nmtEvent;
    }

    public NmtEvent NmtEvent { get; }
}
