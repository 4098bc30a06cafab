using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Lorsavo.Common.IO.SerialPorts;

namespace Ralrarex.Common.Flex.Protocol.DataLink.ModBus;

/// <summary>
/// ModBus RTU over a serial port: a request frame is [address][PDU][CRC low][CRC high]; the
/// answer is read until the expected frame length, or, with no length given, until the line has
/// been silent for a while. The answer's address and CRC are checked and an exception response
/// is thrown as <see cref="ModBusException"/>. Transmit returns the answer's PDU (function code
/// and data).
/// </summary>
public class ModBusRtuDataLink : IModBusDataLinkLayer
{
    /// <summary>
    /// The device descriptions name no bus address: a sensor alone on its line answers at 1.
    /// </summary>
    public const byte DefaultSlaveAddress = 1;

    private const int MinimumFrameLength = 4;
    private const int SilentIntervalMs = 20;
    private const int PollIntervalMs = 1;

    private readonly ISerialPort _serialPort;
    private readonly byte _slaveAddress;
    private readonly object _lock = new();

    public ModBusRtuDataLink(ISerialPort serialPort, byte slaveAddress = DefaultSlaveAddress)
    {
        _serialPort = serialPort;
        _slaveAddress = slaveAddress;
    }

    public byte[] Transmit(byte[] pdu, byte? expectedResponseFrameLength, int requestTimeoutMs)
    {
        lock (_lock)
        {
            var request = BuildFrame(_slaveAddress, pdu);
            _serialPort.DiscardInBuffer();
            _serialPort.Write(request, 0, request.Length);
            var response = Receive(expectedResponseFrameLength, requestTimeoutMs);
            return CheckFrame(_slaveAddress, pdu[0], response);
        }
    }

    public void Dispose()
    {
    }

    /// <summary>
    /// [address][PDU][CRC low][CRC high].
    /// </summary>
    private static byte[] BuildFrame(byte slaveAddress, byte[] pdu)
    {
        var frame = new List<byte> { slaveAddress };
        frame.AddRange(pdu);
        var crc = Cryptography.CalculateCrc(frame.ToArray(), frame.Count);
        frame.AddRange(new[] { crc[1], crc[0] });
        return frame.ToArray();
    }

    /// <summary>
    /// The PDU of a received frame, after its length, CRC and address are checked; an exception
    /// response throws.
    /// </summary>
    private static byte[] CheckFrame(byte slaveAddress, byte functionCode, byte[] frame)
    {
        if (frame.Length < MinimumFrameLength)
        {
            throw new TimeoutException($"Incomplete ModBus response of {frame.Length} bytes.");
        }

        var crc = Cryptography.CalculateCrc(frame, frame.Length - 2);
        if (crc[1] != frame[^2] || crc[0] != frame[^1])
        {
            throw new InvalidOperationException("ModBus response with a wrong CRC.");
        }

        if (frame[0] != slaveAddress)
        {
            throw new InvalidOperationException($"ModBus response from address {frame[0]} instead of {slaveAddress}.");
        }

        if (frame[1] == (byte)(functionCode | 0x80))
        {
            throw new ModBusException(functionCode, frame[2]);
        }

        return frame.Skip(1).Take(frame.Length - 3).ToArray();
    }

    private byte[] Receive(byte? expectedLength, int timeoutMs)
    {
        var received = new List<byte>();
        var total = Stopwatch.StartNew();
        var silent = Stopwatch.StartNew();
        var buffer = new byte[256];
        while (total.ElapsedMilliseconds < timeoutMs)
        {
            var count = _serialPort.BytesToRead > 0 ? _serialPort.Read(buffer, 0, buffer.Length) : 0;
            if (count > 0)
            {
                received.AddRange(buffer.Take(count));
                silent.Restart();
            }

            // An exception response (5 bytes) ends the frame before the expected length.
            var exceptionFrame = received.Count >= 5 && (received[1] & 0x80) != 0;
            if (expectedLength.HasValue && (received.Count >= expectedLength.Value || exceptionFrame))
            {
                break;
            }

            if (!expectedLength.HasValue && received.Count >= MinimumFrameLength && silent.ElapsedMilliseconds >= SilentIntervalMs)
            {
                break;
            }

            Thread.Sleep(PollIntervalMs);
        }

        if (received.Count == 0)
        {
            throw new TimeoutException($"No ModBus response after {timeoutMs} ms.");
        }

        return received.ToArray();
    }
}
