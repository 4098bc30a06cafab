/*
 * Wraps one TX PDO frame that a node sent as a CANopen event: the constructor takes a single
 * frame, so CanFrames holds just that frame and Data is taken from that frame's data.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices.Can;

namespace Ralrarex.Common.Devices.CanOpen.Pdo;

/// <summary>
/// A TX PDO a node sent, with its data.
/// </summary>
public class TxPdoEvent : ICanOpenEvent
{
    public TxPdoEvent(DateTime timeStamp, int nodeId, TxPdo txPdo, CanFrame canFrame)
    {
        TimeStamp = timeStamp;
        NodeId = nodeId;
        TxPdo = txPdo;
        CanFrames = new[] { canFrame };
        Data = canFrame.Data;
    }

    public DateTime TimeStamp { get; }

    public int NodeId { get; }

    public TxPdo TxPdo { get; }

    public byte[] Data { get; }

    public IEnumerable<CanFrame> CanFrames { get; }
}
