/*
 * Turns a serial port into a transport layer: Transmit writes one built message synchronously,
 * while reception runs in the port's data event. Each event reads the bytes available, discards a
 * stale partial message, then feeds the bytes into the message handler until all are consumed. The
 * handler is reset after every complete or corrupted message, so parsing always resumes from its
 * initial state. The handler's format-byte event is forwarded as StartOfMessageIndication, and
 * only complete messages addressed to this node become ResponseReceived.
 */
using Lorsavo.Common.IO.SerialPorts;
using Lorsavo.Common.Logging.Communication;
using Lorsavo.Sdl.SdlClientLibrary.Datalink.KLine;
using Lorsavo.Sdl.SdlClientLibrary.Uds;
using Lorsavo.Sdl.SdlClientLibrary.Utils;

namespace Lorsavo.Sdl.SdlClientLibrary.Transport.KLine;

/// <summary>
/// Sends each request as one K-Line message and parses the received bytes with a
/// KLineMessageHandler. Messages for other addresses, such as the echo of our own request on the
/// single wire, are dropped; corrupted messages are logged and dropped.
/// </summary>
public class KLineTransportLayer : ITransportLayer
{
    private readonly ICommunicationLogger? _logger;
    private readonly KLineMessageHandler _messageHandler;
    private readonly ushort _ownAddress;
    private readonly ISerialPort _serialPort;
    /// <summary>
    /// Serializes data events so two of them cannot read the port and advance the same handler
    /// state at the same time.
    /// </summary>
    private readonly object _lock = new();

    public KLineTransportLayer(ISerialPort serialPort, ushort ownAddress, ICommunicationLogger? logger)
    {
        _serialPort = serialPort;
        _ownAddress = ownAddress;
        _logger = logger;
        // The handler gets its own timer; its TimeoutExpired is what the receive path checks for
        // the inter-byte gap.
        _messageHandler = new KLineMessageHandler(new Stopwatch(), logger);
        // The handler is put into its initial state before any event is wired, so the first
        // received byte starts a fresh message.
        _messageHandler.Reset();
        _messageHandler.FormatByteIndication += MessageHandler_FormatByteIndication;
        // Subscribed last, so no receive event can run before the handler and its event are set
        // up.
        _serialPort.SerialDataReceived += SerialPort_SerialDataReceived;
    }

    public event EventHandler? StartOfMessageIndication;
    public event EventHandler<ResponseReceivedEventArgs>? ResponseReceived;

    public void Transmit(Request request)
    {
        byte[] message = KLineProtocolBuilder.BuildFromRequest(request);
        _serialPort.Write(message, 0, message.Length);
    }

    public void Dispose()
    {
        // Unsubscribing before the port is disposed keeps a late data event from reaching this
        // object during disposal.
        _serialPort.SerialDataReceived -= SerialPort_SerialDataReceived;
        _messageHandler.FormatByteIndication -= MessageHandler_FormatByteIndication;
        _serialPort.Dispose();
    }

    private void SerialPort_SerialDataReceived(object? sender, SerialDataReceivedEventArgs e)
    {
        lock (_lock)
        {
            var bytes = new byte[_serialPort.BytesToRead];
            // Read may return fewer bytes than BytesToRead reported, so the buffer is trimmed to
            // the count actually read.
            int count = _serialPort.Read(bytes, 0, bytes.Length);
            bytes = bytes.Take(count).ToArray();

            // A message whose bytes stopped for longer than P1 is dropped before new bytes come in.
            if (_messageHandler.State != KLineMessageHandler.ProcessingState.WaitingForFormatByte &&
                _messageHandler.TimeoutExpired)
            {
                _logger?.Warning(LogLayer.Transport, Direction.Rx, "K-Line inter-byte timeout, message dropped");
                _messageHandler.Reset();
            }

            while (bytes.Length > 0)
            {
                // ProcessBytes hands back the bytes it did not consume, so a chunk holding the end
                // of one message and the start of the next is parsed in turn.
                bytes = _messageHandler.ProcessBytes(bytes);
                if (_messageHandler.State == KLineMessageHandler.ProcessingState.ReceptionComplete)
                {
                    // Only the low byte of the own address is compared; for example own address
                    // 0x01F1 accepts a message whose target is 0xF1.
                    if (_messageHandler.TargetAddress == (byte)_ownAddress)
                    {
                        var response = new Response
                        {
                            SourceAddress = _messageHandler.SourceAddress,
                            TargetAddress = _messageHandler.TargetAddress,
                            Data = _messageHandler.Data.ToArray()
                        };
                        ResponseReceived?.Invoke(this, new ResponseReceivedEventArgs(response));
                    }
                    // Reset runs whether or not the message was delivered, so a foreign message
                    // does not block the next one.
                    _messageHandler.Reset();
                }
                else if (_messageHandler.State == KLineMessageHandler.ProcessingState.DataCorrupted)
                {
                    _logger?.Warning(LogLayer.Transport, Direction.Rx, "K-Line checksum error, message dropped");
                    _messageHandler.Reset();
                }
            }
        }
    }

    private void MessageHandler_FormatByteIndication(object? sender, EventArgs e)
    {
        StartOfMessageIndication?.Invoke(this, EventArgs.Empty);
    }
}
