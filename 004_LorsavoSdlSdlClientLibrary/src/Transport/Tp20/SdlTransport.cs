/*
 * Sends requests and receives responses over an ISdlNetwork with one byte of protocol control
 * information in front of each segment. Transmit runs on the caller's thread and, for long
 * requests, blocks until the receive handler stores a flow control frame and signals the
 * AutoResetEvent. The receive handler reassembles segmented messages in the _rx fields and answers
 * each first frame with its own flow control. Complete turns every finished payload into
 * ResponseReceived, except response-pending answers, which only raise StartOfMessageIndication
 * again.
 */
using Lorsavo.Common.Logging.Communication;
using Lorsavo.Sdl.SdlClientLibrary.Network.Uart;
using Lorsavo.Sdl.SdlClientLibrary.Uds;

namespace Lorsavo.Sdl.SdlClientLibrary.Transport.Tp20;

/// <summary>
/// Segments requests into network messages no longer than the peer's MTU and joins received
/// segments into responses. The first byte of every message is the protocol control information:
/// 0x0N single frame (N = length, or 0 with the length in the next byte), 0x1L LL first frame with
/// a 12-bit total length, 0x2S consecutive frame with sequence number S (1, 2, ... 15, 0, ...),
/// 0x3F BS ST flow control with flow status F, block size BS (0 = no further flow control) and
/// minimum separation time ST in ms.
/// </summary>
public class SdlTransport : ITransportLayer
{
    private const byte SingleFrame = 0x00;
    private const byte FirstFrame = 0x10;
    private const byte ConsecutiveFrame = 0x20;
    private const byte FlowControl = 0x30;
    /// <summary>
    /// Bounds each single wait for a flow control frame; a Wait status starts a new wait of the
    /// same length.
    /// </summary>
    private const int FlowControlTimeoutMs = 1000;
    private const byte NegativeResponseSid = 0x7F;
    /// <summary>
    /// Compared against the third byte of a three-byte negative response in Complete.
    /// </summary>
    private const byte ResponsePending = (byte)NegativeResponseCode.Request_Correctly_Received_Response_Pending;

    private readonly ICommunicationLogger? _logger;
    private readonly ISdlNetwork _network;
    /// <summary>
    /// Auto-reset, so each stored flow control frame releases exactly one wait in
    /// WaitForFlowControl.
    /// </summary>
    private readonly AutoResetEvent _flowControlReceived = new(false);
    private byte[] _flowControl;

    // Reception state of a segmented message.
    private List<byte> _rxBuffer;
    /// <summary>
    /// Total length announced by the first frame; reception completes when the buffer holds this
    /// many bytes, and a null buffer means no segmented message is in progress.
    /// </summary>
    private int _rxLength;
    /// <summary>
    /// Next expected consecutive-frame sequence number, wrapping from 15 to 0.
    /// </summary>
    private byte _rxSequenceNumber;
    /// <summary>
    /// Consecutive frames from any other source address are ignored.
    /// </summary>
    private ushort _rxSource;

    public SdlTransport(ISdlNetwork network, ICommunicationLogger? logger)
    {
        _network = network;
        _logger = logger;
        _network.MessageReceived += Network_MessageReceived;
    }

    public event EventHandler? StartOfMessageIndication;
    public event EventHandler<ResponseReceivedEventArgs>? ResponseReceived;

    public void Transmit(Request request)
    {
        byte[] data = request.Data;
        int mtu = _network.GetMtuFor(request.TargetAddress);

        // Short payloads keep the length in the low nibble; for example 3 bytes go out as 0x03
        // followed by the 3 bytes.
        if (data.Length <= 7)
        {
            _network.Transmit(request.TargetAddress, new[] { (byte)(SingleFrame | data.Length) }.Concat(data).ToArray());
            return;
        }
        // Longer payloads that still fit one message use the escaped form; for example with MTU
        // 64, 20 bytes go out as 0x00 0x14 and the 20 bytes.
        if (data.Length <= mtu - 2)
        {
            _network.Transmit(request.TargetAddress, new byte[] { SingleFrame, (byte)data.Length }.Concat(data).ToArray());
            return;
        }
        // The first frame carries the length in 12 bits, so 0xFFF is the largest total it can
        // announce.
        if (data.Length > 0xFFF)
            throw new ArgumentException($"Request of {data.Length} bytes exceeds the transport limit of 4095 bytes.");

        // Clears any signal left from an earlier exchange, so the wait below only passes for a
        // flow control sent after this first frame.
        _flowControlReceived.Reset();
        // The first frame spends two bytes on control information; for example with MTU 8, a
        // 20-byte request sends 0x10 0x14 and bytes 0 to 5, leaving offset 6.
        int offset = mtu - 2;
        _network.Transmit(request.TargetAddress,
            new[] { (byte)(FirstFrame | (data.Length >> 8)), (byte)data.Length }.Concat(data.Take(offset)).ToArray());

        byte sequenceNumber = 1;
        while (offset < data.Length)
        {
            // One flow control is awaited per block; a block size of 0 lets the inner loop send
            // all remaining bytes.
            var (blockSize, separationTimeMs) = WaitForFlowControl();
            for (int sent = 0; offset < data.Length && (blockSize == 0 || sent < blockSize); sent++)
            {
                // The separation time is kept before every consecutive frame, including the first
                // of each block.
                if (separationTimeMs > 0)
                    Thread.Sleep(separationTimeMs);
                // Each consecutive frame carries MTU minus one data bytes; continuing the example,
                // the remaining 14 bytes leave as two frames with sequence numbers 1 and 2.
                byte[] segment = data.Skip(offset).Take(mtu - 1).ToArray();
                _network.Transmit(request.TargetAddress, new[] { (byte)(ConsecutiveFrame | sequenceNumber) }.Concat(segment).ToArray());
                offset += segment.Length;
                sequenceNumber = (byte)((sequenceNumber + 1) & 0x0F);
            }
        }
    }

    public void Dispose()
    {
        _network.MessageReceived -= Network_MessageReceived;
        _network.Dispose();
    }

    /// <summary>
    /// Waits for a flow control with ContinueToSend; Wait keeps waiting, Overflow aborts.
    /// </summary>
    private (int blockSize, int separationTimeMs) WaitForFlowControl()
    {
        while (true)
        {
            // A timeout ends Transmit with a TimeoutException after the segments sent so far.
            if (!_flowControlReceived.WaitOne(FlowControlTimeoutMs))
                throw new TimeoutException("No flow control received.");

            var flowControl = _flowControl;
            switch ((FlowStatus)(flowControl[0] & 0x0F))
            {
                case FlowStatus.ContinueToSend:
                    // Missing block size or separation time bytes are treated as 0.
                    return (flowControl.Length > 1 ? flowControl[1] : 0, flowControl.Length > 2 ? flowControl[2] : 0);
                case FlowStatus.Wait:
                    continue;
                default:
                    throw new InvalidOperationException("Receiver reported overflow.");
            }
        }
    }

    private void Network_MessageReceived(object? sender, NetMessageReceivedEventArgs e)
    {
        byte[] data = e.Message.Data;
        // Empty messages carry no control byte and are ignored.
        if (data.Length == 0)
            return;

        // The high nibble selects the frame type; any other value is ignored.
        switch (data[0] & 0xF0)
        {
            case SingleFrame:
                int length = data[0] & 0x0F;
                int start = 1;
                // A zero length nibble means the length is in the next byte; for example 0x00 0x14
                // yields 20 bytes from index 2.
                if (length == 0 && data.Length > 1)
                {
                    length = data[1];
                    start = 2;
                }
                StartOfMessageIndication?.Invoke(this, EventArgs.Empty);
                Complete(e.Message, data.Skip(start).Take(length).ToArray());
                break;

            case FirstFrame:
                StartOfMessageIndication?.Invoke(this, EventArgs.Empty);
                // Low nibble and next byte form the 12-bit total; for example 0x10 0x14 gives 20
                // and 0x11 0x00 gives 256.
                _rxLength = ((data[0] & 0x0F) << 8) | data[1];
                _rxBuffer = data.Skip(2).Take(_rxLength).ToList();
                _rxSequenceNumber = 1;
                _rxSource = e.Message.SourceAddress;
                // Block size 0 and separation time 0 let the sender transmit all remaining
                // segments without another flow control.
                _network.Transmit(_rxSource, new byte[] { FlowControl | (byte)FlowStatus.ContinueToSend, 0, 0 });
                break;

            case ConsecutiveFrame:
                if (_rxBuffer == null || e.Message.SourceAddress != _rxSource)
                    return;
                if ((data[0] & 0x0F) != _rxSequenceNumber)
                {
                    _logger?.Warning(LogLayer.Transport, Direction.Rx, $"Wrong sequence number {data[0] & 0x0F}, expected {_rxSequenceNumber}; message dropped");
                    // Dropping the buffer makes the remaining frames of this message be ignored
                    // until a new first frame arrives.
                    _rxBuffer = null;
                    return;
                }
                _rxSequenceNumber = (byte)((_rxSequenceNumber + 1) & 0x0F);
                // Taking only the bytes still missing keeps padding in the last frame out of the
                // payload.
                _rxBuffer.AddRange(data.Skip(1).Take(_rxLength - _rxBuffer.Count));
                if (_rxBuffer.Count == _rxLength)
                {
                    var payload = _rxBuffer.ToArray();
                    _rxBuffer = null;
                    Complete(e.Message, payload);
                }
                break;

            case FlowControl:
                // Stored before the signal, so the waiting thread reads this frame after it wakes.
                _flowControl = data;
                _flowControlReceived.Set();
                break;
        }
    }

    /// <summary>
    /// A "response pending" answer only restarts the wait; every other message is a response.
    /// </summary>
    private void Complete(NetMessage message, byte[] payload)
    {
        // Restarting the indication lets a waiting caller extend its timeout while the device
        // keeps working on the request.
        if (payload.Length == 3 && payload[0] == NegativeResponseSid && payload[2] == ResponsePending)
        {
            StartOfMessageIndication?.Invoke(this, EventArgs.Empty);
            return;
        }

        var response = new Response
        {
            SourceAddress = message.SourceAddress,
            TargetAddress = message.TargetAddress,
            Data = payload
        };
        ResponseReceived?.Invoke(this, new ResponseReceivedEventArgs(response));
    }
}
