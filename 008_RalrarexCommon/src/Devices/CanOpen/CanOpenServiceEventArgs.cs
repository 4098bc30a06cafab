/*
 * Three immutable carriers, each holding the one value its event reports: the NMT state reached,
 * the heartbeat received or the SYNC sent.
 */
using System;

namespace Ralrarex.Common.Devices.CanOpen;

// Event arguments of the NMT and SYNC services.

public class NmtStateChangedEventArgs : EventArgs
{
    public NmtStateChangedEventArgs(NmtState nmtState)
    {
        NmtState = nmtState;
    }

    public NmtState NmtState { get; }
}

public class HeartBeatReceivedEventArgs : EventArgs
{
    public HeartBeatReceivedEventArgs(HeartBeatEvent heartBeat)
    {
        HeartBeat = heartBeat;
    }

    public HeartBeatEvent HeartBeat { get; }
}

public class SyncSentEventArgs : EventArgs
{
    public SyncSentEventArgs(SyncEvent sync)
    {
        Sync = sync;
    }

    public SyncEvent Sync { get; }
}
