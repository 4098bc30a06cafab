/*
 * Turns a stream of serial bytes into decoded data-link frames. On each serial data event, the
 * buffer is discarded if the previous read was more than a second ago. Then all available bytes
 * are appended, and frames are cut off the front, decoded and raised through FrameReceived; the
 * rest waits for the next event. Decoding strips the start marker, undoes escape pairs, stops at
 * the end marker and checks a CRC-16. A frame that fails to decode is logged as a warning and
 * dropped without affecting later frames.
 */
using Lorsavo.Common.IO.SerialPorts;
using Lorsavo.Common.Logging.Communication;
using Lorsavo.Sdl.SdlClientLibrary.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorsavo.Sdl.SdlClientLibrary.Datalink.Uart;

public class UartDataLinkReceiver : IDisposable
{
    private readonly byte _eofByte;
    private readonly byte _escapeByte1;
    private readonly byte _escapeByte2;
    private readonly byte _escapeByte3;
    private readonly ICommunicationLogger? _logger;
    private readonly ISerialPort _serialPort;
    private readonly byte _sofByte;

    /// <summary>
    /// Bytes received but not yet part of a complete frame; replaced by the leftover list after
    /// each extraction pass.
    /// </summary>
    private List<byte> _bufferedReceivedData = new();
    /// <summary>
    /// UTC time of the last read; MinValue until then, so the first event always treats the old
    /// buffer as stale.
    /// </summary>
    private DateTime _lastTimeDataWasReadMs = DateTime.MinValue;

    public UartDataLinkReceiver(ISerialPort serialPort, byte sofByte, byte eofByte, byte escapeByte1, byte escapeByte2,
        byte escapeByte3, ICommunicationLogger? logger)
    {
        _logger = logger;
        _serialPort = serialPort;
        _sofByte = sofByte;
        _eofByte = eofByte;
        _escapeByte1 = escapeByte1;
        _escapeByte2 = escapeByte2;
        _escapeByte3 = escapeByte3;
        _serialPort.SerialDataReceived += SerialPort_DataReceived;
    }

    public event EventHandler<DataLinkFrameReceivedEventArgs>? FrameReceived;

    /// <summary>
    /// Only unsubscribes; the serial port is left for its owner to dispose.
    /// </summary>
    public void Dispose()
    {
        _serialPort.SerialDataReceived -= SerialPort_DataReceived;
    }

    /// <summary>
    /// Loops until no complete frame is left and returns the remainder, which becomes the new
    /// buffer.
    /// </summary>
    private List<byte> ExtractReceivedFramesIteratively(List<byte> bufferedReceivedData)
    {
        while (true)
        {
            if (!CompleteFrameIsIncluded(bufferedReceivedData,
                    out List<byte>? frameData,
                    out List<byte>? furtherData))
                return bufferedReceivedData;

            try
            {
                byte[] receivedFrame = DecodeReceivedFrame(frameData);

                FrameReceived?.Invoke(this, new DataLinkFrameReceivedEventArgs(receivedFrame));
            }
            catch (UartDecodingException e)
            {
                _logger?.Warning(LogLayer.Datalink, Direction.Rx, "UART decoding exception occurred", e);
            }

            // The frame is consumed whether or not it decoded; parsing continues with the bytes
            // after it.
            bufferedReceivedData = furtherData;
        }
    }

    /// <summary>
    /// frameData and furtherData are null when false is returned and are only set when true is
    /// returned.
    /// </summary>
    private bool CompleteFrameIsIncluded(List<byte> bufferedReceivedData, out List<byte> frameData, out List<byte> furtherData)
    {
        if (!SofAndEofBytesAreIncluded(bufferedReceivedData))
        {
            frameData = null;
            furtherData = null;
            return false;
        }

        SeparateFrameFromFurtherData(bufferedReceivedData, out frameData, out furtherData);

        return true;
    }

    private bool SofAndEofBytesAreIncluded(IEnumerable<byte> data)
    {
        return data.ContainsTwiceOrMore(_sofByte);
    }

    /// <summary>
    /// Puts bytes into frameData until the second marker has been added, then all the rest into
    /// furtherData. Example: 89 A B 89 89 C yields the frame 89 A B 89 and the remainder 89 C.
    /// Bytes before the first marker stay in frameData, and DecodeReceivedFrame strips them.
    /// </summary>
    private void SeparateFrameFromFurtherData(List<byte> bufferedReceivedData, out List<byte> frameData,
        out List<byte> furtherData)
    {
        frameData = new List<byte>();
        furtherData = new List<byte>();

        // Counts markers seen: 0 or 1 means still inside the first frame, 2 or more sends
        // everything to furtherData.
        var numberOfFoundFrameSeparationBytes = 0;
        foreach (byte receivedByte in bufferedReceivedData)
        {
            // Two adjacent markers: the first ends a frame, the second starts the next one.
            if (numberOfFoundFrameSeparationBytes == 1 && receivedByte == _sofByte && frameData.Last() == _sofByte)
                numberOfFoundFrameSeparationBytes = 2;

            if (numberOfFoundFrameSeparationBytes < 2)
                frameData.Add(receivedByte);
            else
                furtherData.Add(receivedByte);

            // Counted after the byte is placed, so the closing marker itself ends up in frameData.
            if (receivedByte == _sofByte)
                numberOfFoundFrameSeparationBytes++;
        }
    }

    private DateTime ReadDataFromSerialPort(ref List<byte> bufferedReceivedData)
    {
        IEnumerable<byte> newlyReceivedData = ReadDataFromSerialPort();
        bufferedReceivedData.AddRange(newlyReceivedData);
        // UTC time stamp, compared with DateTime.UtcNow in ClearBufferIfDataIsOutDated.
        return DateTime.UtcNow;
    }

    private IEnumerable<byte> ReadDataFromSerialPort()
    {
        // Reads as many bytes as the port reports available at this moment.
        int bytesToRead = _serialPort.BytesToRead;
        var receivedData = new byte[bytesToRead];
        _serialPort.Read(receivedData, 0, bytesToRead);
        return receivedData;
    }

    /// <summary>
    /// Expects bytes from the first marker up to the closing one. Escape1 followed by escape2
    /// decodes to the marker value, and escape1 followed by escape3 decodes to escape1. With the
    /// UART link's values, 0x76 0x74 becomes 0x89 and 0x76 0x77 becomes 0x76. Any other byte after
    /// escape1 throws.
    /// </summary>
    private byte[] DecodeReceivedFrame(List<byte> receivedFrameData)
    {
        var frameData = new List<byte>();
        var sequenceEscapeByte1 = false;

        while (receivedFrameData.First() != _sofByte) receivedFrameData.RemoveFirst();

        if (receivedFrameData.First() == _sofByte)
            receivedFrameData.RemoveFirst();
        else
            throw new UartDecodingException("First byte must be an SOF.");

        foreach (byte receivedByte in receivedFrameData)
            if (sequenceEscapeByte1)
            {
                if (receivedByte == _escapeByte2)
                    frameData.Add(_sofByte);
                else if (receivedByte == _escapeByte3)
                    frameData.Add(_escapeByte1);
                else
                    throw new UartDecodingException(
                        "An EscapeByte1 must be followed by an EscapeByte2 or EscapeByte3.");
                sequenceEscapeByte1 = false;
            }
            else
            {
                // An unescaped marker value ends the frame; a byte right after escape1 never
                // reaches this test.
                if (receivedByte == _eofByte)
                {
                    // At least three decoded bytes are needed: one payload byte plus the two CRC
                    // bytes.
                    if (frameData.Count <= 2)
                        throw new UartDecodingException(
                            $"Too less data in frame (number of decoded bytes until EOF: {frameData.Count}).");
                    // Returns the payload without the trailing CRC pair, so decoded 10 20 M L
                    // gives 10 20.
                    if (CheckCrc16(frameData))
                        return frameData.Take(frameData.Count - 2).ToArray();
                    throw new UartDecodingException("Cyclic redundancy check (CRC) failed.");
                }

                if (receivedByte == _escapeByte1)
                    sequenceEscapeByte1 = true;
                else
                    frameData.Add(receivedByte);
            }

        // Reached when the bytes run out before an unescaped end marker, for example when the last
        // byte is escape1.
        throw new UartDecodingException("No EOF detected.");
    }

    /// <summary>
    /// Order matters: stale data is judged against the previous read time before this read updates
    /// it.
    /// </summary>
    private void SerialPort_DataReceived(object? sender, SerialDataReceivedEventArgs e)
    {
        // A gap of more than 1000 ms since the last read abandons any partial frame in the buffer.
        const int discardDataTimeOutMs = 1000;
        ClearBufferIfDataIsOutDated(ref _bufferedReceivedData, _lastTimeDataWasReadMs, discardDataTimeOutMs, _logger);
        _lastTimeDataWasReadMs = ReadDataFromSerialPort(ref _bufferedReceivedData);
        _bufferedReceivedData = ExtractReceivedFramesIteratively(_bufferedReceivedData);
    }

    private static void ClearBufferIfDataIsOutDated(ref List<byte> bufferedReceivedData,
        DateTime lastTimeDataWasReadMs, int discardDataTimeOutMs, ICommunicationLogger? logger)
    {
        DateTime now = DateTime.UtcNow;
        // A last-read time later than the current UTC time is logged and thrown instead of
        // clearing the buffer.
        if (lastTimeDataWasReadMs > now)
        {
            const string message = "Data cannot have been read after the current time.";
            logger?.Warning(LogLayer.Datalink, Direction.Rx, message, null);
            throw new InvalidOperationException(message);
        }

        // Example: with reads at 0 ms and 1500 ms, the bytes from the first read are dropped; a
        // second read at 900 ms would keep them.
        if ((now - lastTimeDataWasReadMs).TotalMilliseconds > discardDataTimeOutMs)
            bufferedReceivedData.Clear();
    }

    /// <summary>
    /// Takes the last byte as the CRC's low byte and the one before it as the high byte. It
    /// computes the CRC with Crc16CcittCalculator over the remaining bytes and compares both
    /// halves, matching the transmitter's high-then-low order.
    /// </summary>
    private static bool CheckCrc16(IEnumerable<byte> data)
    {
        byte[] temp = data.ToArray();
        byte lsb = temp.Last();
        temp = temp.RemoveLast();
        byte msb = temp.Last();
        ushort computedChecksum = Crc16CcittCalculator.CalculateCrc(temp.RemoveLast());
        byte computedMsb = computedChecksum.Msb();
        byte computedLsb = computedChecksum.Lsb();

        return msb == computedMsb && lsb == computedLsb;
    }
}
