using System;

namespace Ralrarex.Common.Devices.CanOpen;

// Event arguments of the NMT and SYNC services; no subscriber reads members of them yet.

public class NmtStateChangedEventArgs : EventArgs
{
}

public class HeartBeatReceivedEventArgs : EventArgs
{
}

public class SyncSentEventArgs : EventArgs
{
}
