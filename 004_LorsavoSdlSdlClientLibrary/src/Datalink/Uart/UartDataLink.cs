/*
 * Builds an SDL data link over a serial port from a receiver and a transmitter that share the port
 * and the same framing bytes. FrameReceived subscriptions go straight to the receiver's event and
 * transmits go to the transmitter. Disposal detaches the receiver before disposing the port.
 */
using Lorsavo.Common.IO.SerialPorts;
using Lorsavo.Common.Logging.Communication;
using System;

namespace Lorsavo.Sdl.SdlClientLibrary.Datalink.Uart;

public class UartDataLink : ISdlDataLink
{
    private const byte SofByte = 0x89;
    /// <summary>
    /// Start and end markers share one value, so the receiver tells them apart only by their
    /// position in the stream.
    /// </summary>
    private const byte EofByte = 0x89;
    private const byte EscapeByte1 = 0x76;
    private const byte EscapeByte2 = 0x74;
    private const byte EscapeByte3 = 0x77;
    private readonly UartDataLinkReceiver _uartReceiver;
    private readonly UartDataLinkTransmitter _uartTransmitter;
    private readonly ISerialPort _serialPort;

    public UartDataLink(ISerialPort serialPort, ICommunicationLogger logger)
    {
        _serialPort = serialPort;

        _uartReceiver = new UartDataLinkReceiver(serialPort, SofByte, EofByte, EscapeByte1, EscapeByte2, EscapeByte3, logger);
        _uartTransmitter = new UartDataLinkTransmitter(serialPort, SofByte, EofByte, EscapeByte1, EscapeByte2, EscapeByte3);
    }

    public event EventHandler<DataLinkFrameReceivedEventArgs>? FrameReceived
    {
        add => _uartReceiver.FrameReceived += value;
        remove => _uartReceiver.FrameReceived -= value;
    }

    public void Transmit(byte[] data)
    {
        _uartTransmitter.Transmit(data);
    }

    public byte GetMaxEmtu()
    {
        return 3;
    }

    public void Dispose()
    {
        _uartReceiver.Dispose();
        _serialPort.Dispose();
    }
}
