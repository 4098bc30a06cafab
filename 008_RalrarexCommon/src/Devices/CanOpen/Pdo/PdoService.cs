/*
 * Opens one channel subscription for each of TX PDO 1 to 4, each filtered on the identifier the
 * message ID provider gives for it. Frames are reported through PdoReceived with the PDO number
 * their subscription was made for. Any property change of the provider rebuilds all four
 * subscriptions. Suspend and resume calls nest as a counter, and GetSignals returns no signals of
 * its own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Signals;

namespace Ralrarex.Common.Devices.CanOpen.Pdo;

/// <summary>
/// Receives the TX PDOs of one node on the identifiers its message ID provider names and reports
/// each one while reception is not suspended. The signals the PDOs carry are made from the
/// device's description (IEdsSignalsFactory) and kept by the device.
/// </summary>
public class PdoService : IPdoService
{
    private readonly ICanChannel _canChannel;
    private readonly int _nodeId;
    private readonly ICanOpenMessageIdProvider _messageIdProvider;
    private readonly List<IDisposable> _subscriptions = new();
    /// <summary>
    /// Number of suspends not yet matched by a resume, and PDOs are reported only at 0. Two
    /// suspends and one resume leave it at 1, so reception stays off.
    /// </summary>
    private int _suspended;

    public PdoService(ICanChannel canChannel, int nodeId, ICanOpenMessageIdProvider messageIdProvider)
    {
        _canChannel = canChannel;
        _nodeId = nodeId;
        _messageIdProvider = messageIdProvider;
        _messageIdProvider.PropertyChanged += MessageIdProvider_PropertyChanged;
        Subscribe();
    }

    public event EventHandler<PdoReceivedEventArgs> PdoReceived;

    public string Id => $"{_canChannel.Id}_{_nodeId}_PDO";

    public string Name => $"PDOs of node {_nodeId}";

    public IEnumerable<ISignal> GetSignals() => Enumerable.Empty<ISignal>();

    /// <summary>
    /// Interlocked keeps concurrent suspends and resumes from losing a count.
    /// </summary>
    public void SuspendPdoReception() => System.Threading.Interlocked.Increment(ref _suspended);

    public void ResumePdoReception() => System.Threading.Interlocked.Decrement(ref _suspended);

    public void Dispose()
    {
        _messageIdProvider.PropertyChanged -= MessageIdProvider_PropertyChanged;
        Unsubscribe();
    }

    private void Subscribe()
    {
        lock (_subscriptions)
        {
            Unsubscribe();
            // The array order fixes the PDO number: entry 0 belongs to TX PDO 1.
            var ids = new[] { _messageIdProvider.TxPdo1MessageId, _messageIdProvider.TxPdo2MessageId, _messageIdProvider.TxPdo3MessageId, _messageIdProvider.TxPdo4MessageId };
            for (var pdo = 0; pdo < ids.Length; pdo++)
            {
                // Copied into a local on each pass, because the for variable is shared across
                // passes and each callback must capture its own PDO number.
                var txPdo = (TxPdo)(pdo + 1);
                _subscriptions.Add(_canChannel.Subscribe(sample =>
                {
                    // Checked for each frame, so frames that arrive while reception is suspended
                    // are dropped, not queued.
                    if (_suspended == 0)
                    {
                        PdoReceived?.Invoke(this, new PdoReceivedEventArgs(new TxPdoEvent(sample.AcquisitionTime, _nodeId, txPdo, sample.Value)));
                    }
                }, new CanMessageIdFilter(ids[pdo])));
            }
        }
    }

    private void Unsubscribe()
    {
        // Disposes each subscription and empties the list, so a new Subscribe starts from none.
        _subscriptions.ForEach(s => s.Dispose());
        _subscriptions.Clear();
    }

    private void MessageIdProvider_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Any property change, not only a change of a PDO identifier, rebuilds all four
        // subscriptions.
        Subscribe();
    }
}
