using System;

namespace Ralrarex.Common.Devices.CanOpen.Safety;

/// <summary>
/// Raised for each SRDO indication; no subscriber reads members of it yet.
/// </summary>
public class SrdoIndicationEventArgs : EventArgs
{
}
