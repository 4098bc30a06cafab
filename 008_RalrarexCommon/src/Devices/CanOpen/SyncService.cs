/*
 * Sends SYNC frames and reports each one through SyncSent with the sent frame's acquisition time.
 * Cyclic sending runs on a pool task tied to the token source it was started with, so a restart
 * cancels the previous loop before the new one begins.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.Can;

namespace Ralrarex.Common.Devices.CanOpen;

/// <summary>
/// Sends SYNC messages (no data) on the identifier the message ID provider names, once or
/// cyclically until stopped.
/// </summary>
public class SyncService : ISyncService
{
    private readonly ICanChannel _canChannel;
    private readonly ICanOpenMessageIdProvider _messageIdProvider;
    private CancellationTokenSource _cyclicSync;

    public SyncService(ICanChannel canChannel, ICanOpenMessageIdProvider messageIdProvider)
    {
        _canChannel = canChannel;
        _messageIdProvider = messageIdProvider;
    }

    public event EventHandler<SyncSentEventArgs> SyncSent;

    public uint CyclicSyncIntervalMs { get; private set; }

    public bool IsActive => _cyclicSync != null;

    public void SendSingleSync()
    {
        _canChannel.Send(_messageIdProvider.SyncMessageId, Array.Empty<byte>(), out var sent);
        SyncSent?.Invoke(this, new SyncSentEventArgs(new SyncEvent(sent.AcquisitionTime, new[] { sent.Value })));
    }

    public void StartCyclicSync(uint intervalMs)
    {
        StopCyclicSync();
        CyclicSyncIntervalMs = intervalMs;
        // The local copy ties the loop to its own source; StopCyclicSync nulls the field, so the
        // loop must not read the field.
        var cyclicSync = _cyclicSync = new CancellationTokenSource();
        Task.Run(async () =>
        {
            while (!cyclicSync.IsCancellationRequested)
            {
                SendSingleSync();
                // ContinueWith swallows the delay's cancellation, so stopping ends the loop at the
                // next check instead of faulting the task.
                await Task.Delay(TimeSpan.FromMilliseconds(intervalMs), cyclicSync.Token).ContinueWith(_ => { }).ConfigureAwait(false);
            }
        });
    }

    public void StopCyclicSync()
    {
        // Nulling the field makes IsActive false, and a second call does nothing.
        _cyclicSync?.Cancel();
        _cyclicSync = null;
    }

    public void Dispose()
    {
        StopCyclicSync();
    }
}
