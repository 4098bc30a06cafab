/*
 * Frames SMI requests and responses over an ITransport and pairs each request with its synchronous
 * reply. Incoming packets with client id 0 are parsed and raised as BroadcastPacketReceived. All
 * other packets are queued and signal an AutoResetEvent that SendRequest waits on. A request drops
 * stale replies, sends, waits up to its timeout, and takes the newest queued reply. Replies are
 * matched only by timing, with no per-request correlation. A frame is client id, port, a two-byte
 * block id, a two-byte length and then the argument block.
 */
using System.Collections.Concurrent;
using System.Text;
using Lorsavo.Common.Logging.Communication;
using Lorsavo.Common.Utils.Endianness;
using Lorsavo.Smi.SmiClientLibrary.Transport;

namespace Lorsavo.Smi.SmiClientLibrary.Protocol
{
    public class SmiProtocol : ISmiProtocol
    {
        public event EventHandler<SmiResponse> BroadcastPacketReceived;

        private readonly ITransport _transport;
        private readonly IBitConverter _bitConverter;
        private readonly ICommunicationLogger? _logger;
        /// <summary>
        /// Set by the receive handler after it enqueues a reply, and reset by SendRequest before
        /// each send.
        /// </summary>
        private readonly AutoResetEvent _resetEvent = new(false);
        private readonly ConcurrentQueue<byte[]> _cmdResponseQueue = new();


        public SmiProtocol(ITransport transport, IBitConverter bitConverter, ICommunicationLogger? logger = null)
        {
            _transport = transport ?? throw new ArgumentNullException(nameof(transport));
            _bitConverter = bitConverter;
            _logger = logger;

            _transport.PacketReceived += Transport_PacketReceived;
        }

        /// <summary>
        /// Runs on the transport's reader task, where e[0] is the client id. Transport raises only
        /// frames of six header bytes plus at least one more byte.
        /// </summary>
        private void Transport_PacketReceived(object sender, byte[] e)
        {
            if (e[0] == 0) //client id == 0 -> broadcast packet
            {
                _logger?.Debug(LogLayer.SmiProtocol, Direction.Rx, "broadcast packet received");
                BroadcastPacketReceived?.Invoke(this, ParseResponse(e));
            }
            else
            {
                _logger?.Debug(LogLayer.SmiProtocol, Direction.Rx, "Sync packet (service response) received");
                // The reply is enqueued before Set, so the waiting thread finds it when it wakes.
                _cmdResponseQueue.Enqueue(e);
                _resetEvent.Set();
            }
        }

        private byte[] SendRequest(byte[] payloadBytes, int timeout)
        {
            byte[] answerBytes = null;
            //dispatch all elements that arrived too late
            while (!_cmdResponseQueue.IsEmpty)
            {
                // Stale replies are only logged and then dropped.
                _cmdResponseQueue.TryDequeue(out var result);
                _logger?.Debug(LogLayer.SmiProtocol, Direction.Rx,
                    $"Too late received message {result.ToHexString()}");
            }

            //request data via SMI
            _resetEvent.Reset();
            // The event was reset just before this send, so a Set left over from a dropped late
            // reply cannot end the wait at once.
            _transport.Send(payloadBytes);

            //wait for answer
            if (_resetEvent.WaitOne(timeout))
            {
                // The newest reply is the answer: a late one that came in after the queue was
                // drained above stays queued ahead of it.
                while (_cmdResponseQueue.TryDequeue(out var reply)) answerBytes = reply;
            }
            else
            {
                // On a timeout answerBytes stays null. ParseResponse turns that into a logged
                // warning and a null SmiResponse.
                _logger?.Error(LogLayer.SmiProtocol, Direction.None,
                    $"Timeout while receiving for response:\n Request: {payloadBytes?.ToHexString()}");
            }

            return answerBytes;
        }


        /// <summary>
        /// Builds the same frame layout as RequestSmiService but sends it without waiting and
        /// without touching the reply queue.
        /// </summary>
        public void SendResponse(byte clientId, byte port, ushort refArgBlockId, byte[] argBlockBytes)
        {
            var rspBytes = new List<byte>();
            rspBytes.Add(clientId);
            rspBytes.Add(port);
            rspBytes.AddRange(_bitConverter.GetBytes(refArgBlockId));
            // A null block throws before anything is sent. The client id, port and id bytes are
            // already in the local list by then.
            if (argBlockBytes == null)
                throw new NullReferenceException();
            rspBytes.AddRange(_bitConverter.GetBytes((ushort) argBlockBytes.Length));
            rspBytes.AddRange(argBlockBytes);

            _transport.Send(rspBytes.ToArray());
        }

        /// <summary>
        /// Performs SMI service
        /// </summary>
        public SmiResponse? RequestSmiService(byte clientId, byte port, ushort expArgBlockId, byte[]? argBlockBytes = null, int timeout = 6000)
        {
            // With a big-endian converter, client 1, port 2, id 0x1003 and no block, the frame is
            // 01 02 10 03 00 02 FF F0.
            var reqBytes = new List<byte>();
            {
                //add client id and port number
                reqBytes.Add(clientId);
                reqBytes.Add(port);

                reqBytes.AddRange(_bitConverter.GetBytes(expArgBlockId));

                // A missing block becomes the two-byte 0xFFF0 block, which makes the length field
                // 2.
                if (argBlockBytes == null) argBlockBytes = _bitConverter.GetBytes((ushort) 0xFFF0);

                reqBytes.AddRange(_bitConverter.GetBytes((ushort) argBlockBytes.Length));
                reqBytes.AddRange(argBlockBytes);
            }

            var responseBytes = SendRequest(reqBytes.ToArray(), timeout);

            // A timeout or an unparseable reply gives null here and never an exception.
            var smiResponse = ParseResponse(responseBytes);

            return smiResponse;
        }

        /// <summary>
        /// convert response to SMI response format
        /// </summary>
        private SmiResponse ParseResponse(byte[] responseBytes)
        {
            // Every parse failure is logged and gives a null result, so no exception reaches the
            // caller. This includes null input after a timeout and frames under six bytes.
            SmiResponse smiResponse = null;
            try
            {
                smiResponse = SmiResponse.ParseResponse(responseBytes, _bitConverter);
            }
            catch (ArgumentNullException ex)
            {
                _logger?.Warning(LogLayer.SmiProtocol, Direction.Ambiguous, "Response is null.", ex);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                _logger?.Warning(LogLayer.SmiProtocol, Direction.Ambiguous,
                    $"Response byte count out of range: {responseBytes.ToHexString()}",
                    ex);
            }
            catch (Exception ex)
            {
                _logger?.Error(LogLayer.SmiProtocol, Direction.Ambiguous, "Unhandled exception", ex);
            }

            return smiResponse;
        }

        public void Dispose()
        {
            // Only detaches the receive handler and leaves the transport open.
            _transport.PacketReceived -= Transport_PacketReceived;
        }
    }
}
