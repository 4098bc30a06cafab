using System;

namespace Ralrarex.Common.Devices.CanOpen.Variables;

/// <summary>
/// Raised when an SDO read or write has ended, with the transfer as its trace shows it.
/// </summary>
public class SdoTransferFinishedEventArgs : EventArgs
{
    public SdoTransferFinishedEventArgs(SdoEvent sdoEvent)
    {
        SdoEvent = sdoEvent;
    }

    public SdoEvent SdoEvent { get; }
}
