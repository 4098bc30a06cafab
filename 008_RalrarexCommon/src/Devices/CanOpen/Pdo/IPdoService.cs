using System;
using Ralrarex.Common.Signals;

namespace Ralrarex.Common.Devices.CanOpen.Pdo;

/// <summary>
/// Service that provides access to signals transported within PDO messages.
/// It also allows checking for missing PDO messages.
/// </summary>
public interface IPdoService : ISignalSource, IDisposable
{
    /// <summary>
    /// Raised for each PDO while reception is not suspended.
    /// </summary>
    event EventHandler<PdoReceivedEventArgs> PdoReceived;

    /// <summary>
    /// SuspendPdoReception and ResumePdoReception should be called in pairs.
    /// </summary>
    public void SuspendPdoReception();

    public void ResumePdoReception();
}
