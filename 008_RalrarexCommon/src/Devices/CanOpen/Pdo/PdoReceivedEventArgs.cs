using System;

namespace Ralrarex.Common.Devices.CanOpen.Pdo;

/// <summary>
/// Raised for each PDO the service receives.
/// </summary>
public class PdoReceivedEventArgs : EventArgs
{
    public PdoReceivedEventArgs(TxPdoEvent pdo)
    {
        Pdo = pdo;
    }

    public TxPdoEvent Pdo { get; }
}
