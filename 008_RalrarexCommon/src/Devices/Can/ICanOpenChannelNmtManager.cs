using System;
using System.Collections.Generic;

namespace Ralrarex.Common.Devices.Can;

/// <summary>
/// Manages the NMT for all nodes of a CAN Open network (i.e. all nodes on a CAN channel).
/// </summary>
public interface ICanOpenChannelNmtManager : IDisposable
{
    /// <summary>
    /// Event is fired, when an NMT command is started or finished for any node on the CAN channel.
    /// </summary>
    event EventHandler<NmtEventOccurredEventArgs> NmtEventOccurred;

    /// <summary>
    /// Gets all nmt events that have already been fired.
    /// </summary>
    IEnumerable<NmtEvent> LastNmtEvents { get; }

    /// <summary>
    /// All-node commands reach every node on the channel, not only the devices this program
    /// connected.
    /// </summary>
    void StartAllNodes();

    void StopAllNodes();

    void EnterPreOperationalAllNodes();

    void ResetAllNodes();

    void ResetCommunicationAllNodes();

    /// <summary>
    /// Node commands affect only the given node ID on this channel.
    /// </summary>
    void StartNode(int nodeId);

    void StopNode(int nodeId);

    void EnterPreOperationalNode(int nodeId);

    void ResetNode(int nodeId);

    void ResetCommunicationNode(int nodeId);
}
