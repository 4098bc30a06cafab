/*
 * Collects PDUs of chosen PGNs, optionally only from one source address, from the transport
 * layer's PduReceived event into an async queue so callers can await them. The subscription lasts
 * from construction until Dispose, so a reader must exist before the awaited traffic arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.J1939.Protocol.Transport;
using Nito.AsyncEx;

namespace Ralrarex.Common.J1939.Protocol
{
    public class PduReader : IDisposable
    {
        protected readonly AsyncProducerConsumerQueue<Pdu> _queue = new AsyncProducerConsumerQueue<Pdu>();
        private readonly List<uint> _pgns;
        private readonly byte? _sourceAddress;
        private readonly ITransportLayer _transportLayer;

        public PduReader(ITransportLayer transportLayer, params uint[] pgns)
            : this(transportLayer, null, pgns)
        {
        }

        public PduReader(ITransportLayer transportLayer, byte? sourceAddress, params uint[] pgns)
        {
            _transportLayer = transportLayer;
            _sourceAddress = sourceAddress;
            _pgns = new List<uint>(pgns);

            _transportLayer.PduReceived += TransportLayer_PduReceived;
        }

        public void Dispose()
        {
            _transportLayer.PduReceived -= TransportLayer_PduReceived;
        }

        public async Task<Pdu> ReadNextPdu(int timeoutMs)
        {
            // When the timeout elapses first, DequeueAsync throws OperationCanceledException
            // instead of returning.
            var cts = new System.Threading.CancellationTokenSource(timeoutMs);
            return await _queue.DequeueAsync(cts.Token);
        }

        public async Task<IEnumerable<Pdu>> ReadAllPdus(int timeoutMs)
        {
            // Waits the full timeout, then closes the queue so the returned enumeration ends after
            // the PDUs gathered so far; later arrivals land in the empty catch below.
            await Task.Delay(timeoutMs);
            _queue.CompleteAdding();
            return _queue.GetConsumingEnumerable();
        }

        private void TransportLayer_PduReceived(object? sender, PduReceivedEventArgs eventArgs)
        {
            var pdu = eventArgs.Pdu;

            // A null source address accepts any sender.
            if (_sourceAddress != null && _sourceAddress.Value != pdu.Id.SourceAddress)
            {
                return;
            }

            if (!_pgns.Contains(pdu.Id.Pgn))
            {
                return;
            }

            try{
                _queue.Enqueue(pdu);
            }
            catch (InvalidOperationException){ }
        }
    }
}
