/*
 * Tracks a node's NMT state and sends NMT commands to it. It raises events on state changes, on
 * received heartbeats and on NMT events, and it reports its own disposal.
 */
using System;
using Ralrarex.Common.Interfaces;

namespace Ralrarex.Common.Devices.CanOpen;

public interface INmtService : IDisposable, INotifyDisposed
{
    event EventHandler<NmtStateChangedEventArgs> NmtStateChanged;
    event EventHandler<HeartBeatReceivedEventArgs> HeartBeatReceived;
    event EventHandler<Can.NmtEventOccurredEventArgs> NmtEventOccurred;

    NmtState NmtState { get; }

    void StartNode();

    void EnterPreOperational();

    void StopNode();

    void ResetNode();

    void ResetCommunication();
}
