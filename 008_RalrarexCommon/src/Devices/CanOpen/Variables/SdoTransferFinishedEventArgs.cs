using System;

namespace Ralrarex.Common.Devices.CanOpen.Variables;

/// <summary>
/// Raised when an SDO read or write has ended; no subscriber reads members of it yet.
/// </summary>
public class SdoTransferFinishedEventArgs : EventArgs
{
}
