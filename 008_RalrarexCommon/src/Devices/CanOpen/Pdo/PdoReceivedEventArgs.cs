using System;

namespace Ralrarex.Common.Devices.CanOpen.Pdo;

/// <summary>
/// Raised for each PDO the service receives; no subscriber reads members of it yet.
/// </summary>
public class PdoReceivedEventArgs : EventArgs
{
}
