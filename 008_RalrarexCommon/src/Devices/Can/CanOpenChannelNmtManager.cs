/*
 * Sends NMT commands through one channel and records each one as an event. The history is bounded
 * and guarded by a lock, and NmtEventOccurred is raised for each command outside that lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Common.Devices.Can;

/// <summary>
/// Sends the NMT commands of a channel (CiA 301: identifier 0, the command and the node ID, 0 for
/// all nodes) and reports each one sent; the last thousand are kept.
/// </summary>
public class CanOpenChannelNmtManager : ICanOpenChannelNmtManager
{
    private const int KeptEvents = 1000;
    private readonly ICanChannel _canChannel;
    private readonly Queue<NmtEvent> _lastNmtEvents = new();

    public CanOpenChannelNmtManager(ICanChannel canChannel)
    {
        _canChannel = canChannel;
    }

    public event EventHandler<NmtEventOccurredEventArgs> NmtEventOccurred;

    public IEnumerable<NmtEvent> LastNmtEvents
    {
        get
        {
            lock (_lastNmtEvents)
            {
                // Returns a copy, so callers can enumerate it while Send adds entries from another
                // thread.
                return _lastNmtEvents.ToList();
            }
        }
    }

    public void StartAllNodes() => Send(CanOpenNmt.StartNode, 0);
    public void StopAllNodes() => Send(CanOpenNmt.StopNode, 0);
    public void EnterPreOperationalAllNodes() => Send(CanOpenNmt.EnterPreOperational, 0);
    public void ResetAllNodes() => Send(CanOpenNmt.ResetNode, 0);
    public void ResetCommunicationAllNodes() => Send(CanOpenNmt.ResetCommunication, 0);
    public void StartNode(int nodeId) => Send(CanOpenNmt.StartNode, nodeId);
    public void StopNode(int nodeId) => Send(CanOpenNmt.StopNode, nodeId);
    public void EnterPreOperationalNode(int nodeId) => Send(CanOpenNmt.EnterPreOperational, nodeId);
    public void ResetNode(int nodeId) => Send(CanOpenNmt.ResetNode, nodeId);
    public void ResetCommunicationNode(int nodeId) => Send(CanOpenNmt.ResetCommunication, nodeId);

    public void Dispose()
    {
        // Only drops the subscribers. Commands sent afterwards are still transmitted and recorded.
        NmtEventOccurred = null;
    }

    private void Send(CanOpenNmt command, int nodeId)
    {
        // The node ID is cut to its low byte, e.g. 300 becomes 44. If the channel's Send throws,
        // nothing is recorded or reported.
        _canChannel.Send(0, new[] { (byte)command, (byte)nodeId }, out var sent);
        var nmtEvent = new NmtEvent(sent.AcquisitionTime, nodeId, command, new[] { sent.Value });
        lock (_lastNmtEvents)
        {
            _lastNmtEvents.Enqueue(nmtEvent);
            // Drops the oldest entries once the queue holds more than KeptEvents, e.g. the 1001st
            // command pushes out the first.
            while (_lastNmtEvents.Count > KeptEvents)
            {
                _lastNmtEvents.Dequeue();
            }
        }

        NmtEventOccurred?.Invoke(this, new NmtEventOccurredEventArgs(nmtEvent));
    }
}
