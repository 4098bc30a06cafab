using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices.Can;

namespace Ralrarex.Common.Devices.CanOpen;

/// <summary>
/// Timestamped CANopen event tied to one node and the frames it came from.
/// </summary>
public interface ICanOpenEvent
{
    DateTime TimeStamp { get; }

    int NodeId { get; }

    // getting "multiple possible enumeration" with resharper in some implementations
    // do not use full property definition! only "get;"
    // so that enumeration is transferred to the manager
    IEnumerable<CanFrame> CanFrames { get; }
}
