/*
 * Tracks and drives the NMT state of one node. The constructor registers the channel with the
 * shared NMT manager, takes that channel's manager for sending commands and receiving command
 * events, and subscribes to the node's heartbeat identifier. Dispose undoes these steps.
 * Heartbeats and sent commands both set the NmtState property, which raises NmtStateChanged only
 * on a real change, so a heartbeat that confirms the state a command already set raises nothing.
 */
using System;
using Ralrarex.Common.Devices.Can;

namespace Ralrarex.Common.Devices.CanOpen;

/// <summary>
/// NMT of one node: its commands go out through the channel's NMT manager, its state is the one
/// its heartbeat (700h + node ID) reports, or, until the next heartbeat, the one a command sent
/// leads to. A boot-up message puts it into pre-operational, as CiA 301 has it.
/// </summary>
public class NmtService : INmtService
{
    private readonly ICanChannel _canChannel;
    private readonly int _nodeId;
    private readonly ICanOpenNmtManager _nmtManager;
    private readonly ICanOpenChannelNmtManager _channelNmtManager;
    /// <summary>
    /// The heartbeat subscription, released first in Dispose.
    /// </summary>
    private readonly IDisposable _heartBeatSubscription;
    private NmtState _nmtState;

    public NmtService(ICanChannel canChannel, int nodeId, ICanOpenNmtManager nmtManager)
    {
        _canChannel = canChannel;
        _nodeId = nodeId;
        _nmtManager = nmtManager;
        // Registration comes before GetNmtManagerForChannel asks for this channel's manager, and
        // Dispose deregisters the same channel.
        nmtManager.RegisterChannel(canChannel);
        _channelNmtManager = nmtManager.GetNmtManagerForChannel(canChannel);
        _channelNmtManager.NmtEventOccurred += ChannelNmtManager_NmtEventOccurred;
        _heartBeatSubscription = canChannel.Subscribe(sample =>
        {
            // Only the low seven bits of the first byte are kept, so 0x85 gives 0x05.
            // HeartBeatReceived is raised before the state is updated, so its handlers still see
            // the previous NmtState.
            var heartBeat = new HeartBeatEvent(sample.AcquisitionTime, nodeId, (HeartBeat)(sample.Value.Data[0] & 0x7F), new[] { sample.Value });
            HeartBeatReceived?.Invoke(this, new HeartBeatReceivedEventArgs(heartBeat));
            // Any reported state other than the four listed here ends in Unknown.
            NmtState = heartBeat.State switch
            {
                HeartBeat.Stopped => NmtState.Stopped,
                HeartBeat.Operational => NmtState.Operational,
                HeartBeat.PreOperational or HeartBeat.BootUp => NmtState.PreOperational,
                _ => NmtState.Unknown,
            };
        }, new CanMessageIdFilter(0x700u + (uint)nodeId));
    }

    public event EventHandler<NmtStateChangedEventArgs> NmtStateChanged;
    public event EventHandler<HeartBeatReceivedEventArgs> HeartBeatReceived;
    public event EventHandler<NmtEventOccurredEventArgs> NmtEventOccurred;
    public event EventHandler Disposed;

    public NmtState NmtState
    {
        get => _nmtState;
        private set
        {
            // Setting the state it already holds returns early, so no event is raised.
            if (_nmtState == value)
            {
                return;
            }

            _nmtState = value;
            NmtStateChanged?.Invoke(this, new NmtStateChangedEventArgs(value));
        }
    }

    public void StartNode()
    {
        _channelNmtManager.StartNode(_nodeId);
        // The state is set as soon as the command is sent, without waiting for the node. The
        // node's next heartbeat replaces it with what the node reports.
        NmtState = NmtState.Operational;
    }

    public void EnterPreOperational()
    {
        _channelNmtManager.EnterPreOperationalNode(_nodeId);
        NmtState = NmtState.PreOperational;
    }

    public void StopNode()
    {
        _channelNmtManager.StopNode(_nodeId);
        NmtState = NmtState.Stopped;
    }

    public void ResetNode()
    {
        _channelNmtManager.ResetNode(_nodeId);
        // Both resets set Initialization until the node's following heartbeat or boot-up message
        // replaces it.
        NmtState = NmtState.Initialization;
    }

    public void ResetCommunication()
    {
        _channelNmtManager.ResetCommunicationNode(_nodeId);
        NmtState = NmtState.Initialization;
    }

    public void Dispose()
    {
        // Heartbeat handling stops before the channel is deregistered and Disposed is raised.
        _heartBeatSubscription.Dispose();
        _channelNmtManager.NmtEventOccurred -= ChannelNmtManager_NmtEventOccurred;
        _nmtManager.DeregisterChannel(_canChannel);
        Disposed?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// The channel's commands to this node and to all nodes.
    /// </summary>
    private void ChannelNmtManager_NmtEventOccurred(object sender, NmtEventOccurredEventArgs e)
    {
        // Node ID 0 is the one that addresses every node, so broadcast commands are passed on
        // together with those aimed at this node.
        if (e.NmtEvent.NodeId == _nodeId || e.NmtEvent.NodeId == 0)
        {
            NmtEventOccurred?.Invoke(this, e);
        }
    }
}
