/*
 * Turns the CAN frames arriving on one EMCY identifier into EmcyMessage objects, records them in
 * two lists under one lock, and raises EmcyReceived after that lock is released. The constructor
 * makes the subscription. It is made again whenever the message ID provider reports a new EMCY
 * identifier, so the filter follows that identifier. Dispose removes both the handler and the
 * subscription.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Ralrarex.Common.Devices.Can;

namespace Ralrarex.Common.Devices.CanOpen;

/// <summary>
/// Receives the EMCY messages of one node on the identifier its message ID provider names. Every
/// message joins the history; the active ones are those since the last error reset (an EMCY with
/// error code 0), which clears them.
/// </summary>
public class EmcyService : IEmcyService
{
    private readonly ICanChannel _canChannel;
    private readonly int _nodeId;
    private readonly ICanOpenMessageIdProvider _messageIdProvider;
    private readonly List<EmcyMessage> _history = new();
    /// <summary>
    /// This list is guarded by the lock on _history, and both lists change in the same critical
    /// section, so a reader never sees a message in the history without its effect on the active
    /// list.
    /// </summary>
    private readonly List<EmcyMessage> _active = new();
    private IDisposable _subscription;

    public EmcyService(ICanChannel canChannel, int nodeId, ICanOpenMessageIdProvider messageIdProvider)
    {
        _canChannel = canChannel;
        _nodeId = nodeId;
        _messageIdProvider = messageIdProvider;
        _messageIdProvider.PropertyChanged += MessageIdProvider_PropertyChanged;
        Subscribe();
    }

    public event EventHandler<EmcyReceivedEventArgs> EmcyReceived;

    public IEnumerable<EmcyMessage> GetActiveEmcyMessages()
    {
        lock (_history)
        {
            // Returns a copy, so callers can enumerate it while frames keep arriving.
            return _active.ToList();
        }
    }

    public IEnumerable<EmcyMessage> GetEmcyHistory()
    {
        lock (_history)
        {
            return _history.ToList();
        }
    }

    public void Dispose()
    {
        _messageIdProvider.PropertyChanged -= MessageIdProvider_PropertyChanged;
        _subscription?.Dispose();
    }

    private void Subscribe()
    {
        // The earlier subscription is disposed first, so frames on the old identifier stop
        // arriving before the new filter is in place.
        _subscription?.Dispose();
        _subscription = _canChannel.Subscribe(sample =>
        {
            // Frames shorter than three bytes are dropped before an EmcyMessage is built from
            // them.
            if (sample.Value.Data.Length < 3)
            {
                return;
            }

            var message = new EmcyMessage(_nodeId, sample);
            lock (_history)
            {
                _history.Add(message);
                if (message.ErrorCodeValue == 0)
                {
                    _active.Clear();
                }
                else
                {
                    _active.Add(message);
                }
            }

            // Raised outside the lock, so handlers do not block other threads that read the lists
            // or add frames.
            EmcyReceived?.Invoke(this, new EmcyReceivedEventArgs(message));
        }, new CanMessageIdFilter(_messageIdProvider.EmcyMessageId));
    }

    private void MessageIdProvider_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Other property changes of the provider leave the subscription as it is.
        if (e.PropertyName == nameof(ICanOpenMessageIdProvider.EmcyMessageId))
        {
            Subscribe();
        }
    }
}
