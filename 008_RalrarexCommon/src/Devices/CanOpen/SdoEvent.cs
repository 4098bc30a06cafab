using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Devices.CanOpen.Sdo;

namespace Ralrarex.Common.Devices.CanOpen;

/// <summary>
/// An SDO transfer with a node, as its trace shows it: the object, read or write, the frames and,
/// for an aborted transfer, the abort code.
/// </summary>
public class SdoEvent : ICanOpenEvent
{
    public SdoEvent(DateTime timeStamp, int nodeId, int index, int subIndex, SdoDirection direction, SdoAbortCode? abortCode,
        IEnumerable<CanFrame> canFrames)
    {
        TimeStamp = timeStamp;
        NodeId = nodeId;
        Index = index;
        SubIndex = subIndex;
        Direction = direction;
        AbortCode = abortCode;
        CanFrames = canFrames;
    }

    public DateTime TimeStamp { get; }

    public int NodeId { get; }

    public int Index { get; }

    public int SubIndex { get; }

    public SdoDirection Direction { get; }

    public SdoAbortCode? AbortCode { get; }

    public IEnumerable<CanFrame> CanFrames { get; }
}
