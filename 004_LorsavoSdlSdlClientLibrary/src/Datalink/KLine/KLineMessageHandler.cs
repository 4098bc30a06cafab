/*
 * Parses a K-Line frame one byte at a time: format byte, target address, source address, length,
 * data, then a checksum that must equal the 8-bit wrapping sum of all earlier bytes. ProcessBytes
 * feeds bytes into the state machine until a frame completes or fails its checksum. It returns the
 * bytes it did not consume so they can start the next frame. In ReceptionComplete or DataCorrupted
 * the handler accepts no more bytes until Reset is called. A stopwatch is started on the format
 * byte and restarted after consumed bytes, and it drives TimeoutExpired.
 */
using Lorsavo.Common.Logging.Communication;
using Lorsavo.Sdl.SdlClientLibrary.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorsavo.Sdl.SdlClientLibrary.Datalink.KLine;

/// <summary>
/// Stateful class that deserializes incoming K-Line bytes.
/// Can be loaded with Bytes and control stepwise with <see cref="ProcessingState"/>.
/// </summary>
internal class KLineMessageHandler
{
    /// <summary>
    /// Low six bits of the format byte; in the extended mode they carry the high byte of the
    /// length.
    /// </summary>
    private const byte FormatByteLengthInfoMask = 0b00111111;

    private readonly List<byte> _data = new();
    private readonly ICommunicationLogger? _logger;
    private readonly IStopwatch _timeout;
    /// <summary>
    /// Running 8-bit sum of every byte from the format byte to the last data byte; byte addition
    /// wraps, so 0xF0 + 0x20 gives 0x10.
    /// </summary>
    private byte _calculatedChecksum;
    /// <summary>
    /// High byte of Length; set only in the extended mode and cleared only by Reset.
    /// </summary>
    private byte _lengthExtension;
    /// <summary>
    /// Maximum allowed gap in milliseconds, compared against the stopwatch by TimeoutExpired.
    /// </summary>
    public int P1ReceiverMs { get; set; } = 50;


    /// <param name="stopwatch">Stopwatch interface for unit testing reasons</param>
    public KLineMessageHandler(IStopwatch stopwatch, ICommunicationLogger? logger)
    {
        _timeout = stopwatch;
        _logger = logger;
    }

    public event EventHandler? FormatByteIndication;

    public byte TargetAddress { get; private set; }
    public byte SourceAddress { get; private set; }
    public ushort Length { get; private set; }
    /// <summary>
    /// Exposes the internal list itself, so its contents change when more data arrives or Reset
    /// clears it.
    /// </summary>
    public IEnumerable<byte> Data => _data;
    public byte Checksum { get; private set; }

    /// <summary>
    /// True once more than P1ReceiverMs has passed on the stopwatch since it was last started or
    /// restarted.
    /// </summary>
    public bool TimeoutExpired => _timeout.ElapsedMilliseconds > P1ReceiverMs;

    /// <summary>
    /// Starts as WaitingForFormatByte, the enum's zero value, even before any call to Reset.
    /// </summary>
    public ProcessingState State { get; private set; }

    /// <summary>
    /// Process incoming stream of bytes
    /// </summary>
    /// <returns>bytes which are not processed yet</returns>
    public byte[] ProcessBytes(byte[] bytes)
    {
        // Counts every byte handed to the state machine, including the one that finished or
        // corrupted the frame, so Skip returns only what follows it. Example: a 7-byte frame
        // followed by two bytes of the next frame returns those two bytes.
        var proccessedCount = 0;

        foreach (byte receivedByte in bytes)
        {
            StateMachine(receivedByte);
            proccessedCount += 1;

            // Stop at the frame boundary; feeding another byte in these states would throw.
            if (State == ProcessingState.ReceptionComplete || State == ProcessingState.DataCorrupted)
                break;
            // Restarted after each consumed byte that does not end the frame, so the timeout
            // measures the gap between bytes.
            _timeout.Restart();
        }

        return bytes.Skip(proccessedCount).ToArray();
    }

    /// <summary>
    /// Must be called after ReceptionComplete or DataCorrupted before the next frame. It clears the
    /// data, the checksum and the length extension, and leaves the stopwatch stopped at zero.
    /// </summary>
    public void Reset()
    {
        _data.Clear();
        _calculatedChecksum = 0;
        _lengthExtension = 0;
        _timeout.Stop();
        _timeout.Reset();

        State = ProcessingState.WaitingForFormatByte;
    }

    private void StateMachine(byte b)
    {
        switch (State)
        {
            case ProcessingState.WaitingForFormatByte:

                {
                    // Any exception while handling the format byte is logged and followed by a
                    // Reset. This covers unsupported address modes, length bits in plain physical
                    // mode and a throwing FormatByteIndication handler. The byte is dropped and
                    // the next byte is tried as a format byte.
                    try
                    {
                        ProcessFormatByte(b);
                        break;
                    }
                    catch (Exception e)
                    {
                        _logger?.Error(LogLayer.Datalink, Direction.None, "Could not process FormatByte", e);
                        Reset();
                        return;
                    }
                }
            case ProcessingState.WaitingForTargetAddress:
                ProcessTargetAddress(b);
                break;

            case ProcessingState.WaitingForSourceAddress:
                ProcessSourceAddress(b);
                break;

            case ProcessingState.WaitingForLengthByte:
                ProcessLength(b);
                break;

            case ProcessingState.WaitingForData:
                ProcessData(b);
                break;

            case ProcessingState.WaitingForChecksum:
                ProcessChecksum(b);
                break;
            // Both states mean a frame is finished; ProcessBytes stops before this point, so
            // reaching it means bytes were fed without a Reset.
            case ProcessingState.ReceptionComplete:
            case ProcessingState.DataCorrupted:
                {
                    var e = new ArgumentException("No further data to process expected.");
                    _logger?.Error(LogLayer.Datalink, Direction.None, "ArgumentException", e);
                    throw e;
                }

            default:
                {
                    var e = new ArgumentOutOfRangeException();
                    _logger?.Error(LogLayer.Datalink, Direction.None, "ArgumentOutOfRangeException", e);
                    throw e;
                }
        }
    }

    private void ProcessFormatByte(byte b)
    {
        _calculatedChecksum += b;
        // The top two bits select the mode, for example 0x80 gives 2 (physical) and 0x45 gives 1
        // (extended).
        var addressMode = (AddressMode)(b >> 6);

        switch (addressMode)
        {
            // Modes 0 and 3 throw, which StateMachine catches and turns into a Reset.
            case AddressMode.NoAddressInformation:
                throw new NotSupportedException();
            case AddressMode.FunctionalAddressing:
                throw new NotSupportedException();
            case AddressMode.PhysicalAddressing:
                {
                    // Plain physical addressing carries no length bits, so a format byte such as
                    // 0x81 is rejected.
                    if ((b & FormatByteLengthInfoMask) != 0)
                        throw new InvalidOperationException();
                    break;
                }
            // Example: 0x45 stores 0x05 as the length high byte.
            case AddressMode.PhysicalAddressingExtended: _lengthExtension = (byte)(b & FormatByteLengthInfoMask); break;
        }

        // State changes before the event is raised, so a handler already sees
        // WaitingForTargetAddress.
        State = ProcessingState.WaitingForTargetAddress;
        FormatByteIndication?.Invoke(this, EventArgs.Empty);
        _timeout.Start();
    }

    private void ProcessTargetAddress(byte b)
    {
        _calculatedChecksum += b;
        TargetAddress = b;
        State = ProcessingState.WaitingForSourceAddress;
    }

    private void ProcessSourceAddress(byte b)
    {
        _calculatedChecksum += b;
        SourceAddress = b;

        State = ProcessingState.WaitingForLengthByte;
    }

    private void ProcessLength(byte b)
    {
        _calculatedChecksum += b;
        // Example: extension 0x05 and length byte 0x10 give 0x0510, that is 1296 data bytes; in
        // plain physical mode the extension is 0, so at most 255.
        Length = (ushort)((_lengthExtension << 8) + b);

        State = ProcessingState.WaitingForData;
    }

    private void ProcessData(byte b)
    {
        _calculatedChecksum += b;

        _data.Add(b);
        // Moves on exactly when the collected count reaches Length.
        if (_data.Count == Length) State = ProcessingState.WaitingForChecksum;
    }

    private void ProcessChecksum(byte b)
    {
        // The checksum byte itself is not added to the sum. Example: 0x80, 0x10, 0xF1, 0x01, 0x3E
        // add up to 0x1C0, which wraps to 0xC0, so a checksum byte of 0xC0 completes the frame.
        Checksum = b;

        State = _calculatedChecksum == Checksum ? ProcessingState.ReceptionComplete : ProcessingState.DataCorrupted;
    }

    /// <summary>
    /// Parsing stages in receive order, followed by the two terminal states.
    /// </summary>
    internal enum ProcessingState
    {
        WaitingForFormatByte,
        WaitingForTargetAddress,
        WaitingForSourceAddress,
        WaitingForLengthByte,
        WaitingForData,
        WaitingForChecksum,
        ReceptionComplete,
        DataCorrupted
    }
}
