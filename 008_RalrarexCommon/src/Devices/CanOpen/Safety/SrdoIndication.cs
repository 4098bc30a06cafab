using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices.Can;

namespace Ralrarex.Common.Devices.CanOpen.Safety;

/// <summary>
/// What the SRDO service found about an SRDO of a node: a valid SRDO or the failure, with the frames.
/// </summary>
public class SrdoIndication : ICanOpenEvent
{
    public SrdoIndication(DateTime timeStamp, int nodeId, int srdoNumber, SrdoIndicationType type, IEnumerable<CanFrame> canFrames)
    {
        TimeStamp = timeStamp;
        NodeId = nodeId;
        SrdoNumber = srdoNumber;
        Type = type;
        CanFrames = canFrames;
    }

    public DateTime TimeStamp { get; }

    public int NodeId { get; }

    public int SrdoNumber { get; }

    public SrdoIndicationType Type { get; }

    public IEnumerable<CanFrame> CanFrames { get; }
}
