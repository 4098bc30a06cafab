using System;

namespace Ralrarex.Common.Devices.CanOpen;

/// <summary>
/// Sends SYNC messages and reports each one through SyncSent.
/// </summary>
public interface ISyncService : IDisposable
{
    /// <summary>
    /// Raised whenever a single Sync message is sent to the device, or a cyclic Sync is sent to other slaves.
    /// </summary>
    event EventHandler<SyncSentEventArgs> SyncSent;

    /// <summary>
    /// Gets the current interval for cyclic Sync telegrams.
    /// </summary>
    uint CyclicSyncIntervalMs { get; }

    /// <summary>
    /// Indicates whether Sync is currently sent cyclically.
    /// </summary>
    bool IsActive { get; }

    /// <summary>
    /// Sends a single Sync message to the slave device.
    /// </summary>
    void SendSingleSync();

    /// <summary>
    /// Starts sending Sync telegrams to the device cyclically (NOT the network).
    /// The send task is executed on the current thread.
    /// </summary>
    /// <param name="intervalMs">The interval in milliseconds that should be waited between
    /// sending messages. Zero disables waiting.</param>
    void StartCyclicSync(uint intervalMs);

    /// <summary>
    /// Stops the cyclic sending; IsActive then becomes false.
    /// </summary>
    void StopCyclicSync();
}
