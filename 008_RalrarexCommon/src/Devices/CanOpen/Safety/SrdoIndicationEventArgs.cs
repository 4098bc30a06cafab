using System;

namespace Ralrarex.Common.Devices.CanOpen.Safety;

/// <summary>
/// Raised for each SRDO indication.
/// </summary>
public class SrdoIndicationEventArgs : EventArgs
{
    public SrdoIndicationEventArgs(SrdoIndication indication)
    {
        Indication = indication;
    }

    public SrdoIndication Indication { get; }
}
