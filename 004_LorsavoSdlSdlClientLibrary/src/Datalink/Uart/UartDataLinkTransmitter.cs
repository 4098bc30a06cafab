/*
 * Frames outgoing data for the UART link and writes it to the serial port in one call. A CRC-16
 * over the raw data is appended high byte first. Every byte of data and CRC is escaped so the
 * marker value cannot appear inside the frame. One start and one end marker surround the result,
 * and UartDataLinkReceiver reverses these steps.
 */
using Lorsavo.Common.IO.SerialPorts;
using Lorsavo.Common.Logging.Communication;
using Lorsavo.Sdl.SdlClientLibrary.Utils;
using System.Collections.Generic;
using System.Linq;

namespace Lorsavo.Sdl.SdlClientLibrary.Datalink.Uart;

public class UartDataLinkTransmitter
{
    private readonly byte _eofByte;
    private readonly byte _escapeByte1;
    private readonly byte _escapeByte2;
    private readonly byte _escapeByte3;
    private readonly ISerialPort _serialPort;
    private readonly byte _sofByte;

    public UartDataLinkTransmitter(ISerialPort serialPort, byte sofByte, byte eofByte, byte escapeByte1, byte escapeByte2, byte escapeByte3)
    {
        _serialPort = serialPort;
        _sofByte = sofByte;
        _eofByte = eofByte;
        _escapeByte1 = escapeByte1;
        _escapeByte2 = escapeByte2;
        _escapeByte3 = escapeByte3;
    }

    public void Transmit(byte[] data)
    {
        byte[] frame = CreateDataLinkFrameWith(data);
        _serialPort.Write(frame.ToArray(), 0, frame.Count());
    }

    private byte[] CreateDataLinkFrameWith(byte[] data)
    {
        // The CRC covers only the unescaped payload, which is what the receiver checks after
        // unescaping.
        ushort crc = CalculateCrc16MsbLsb(data);
        IEnumerable<byte> dataWithCrc = ComposeDataWithCrc(data, crc);
        IEnumerable<byte> dataWithEscapedBytes = EscapeBytes(dataWithCrc);
        return ComposeDataWithSofAndEof(dataWithEscapedBytes).ToArray();
    }

    /// <summary>
    /// Example with the UART link's values: 01 89 76 becomes 01 76 74 76 77. A literal escape1 must
    /// be escaped as well, or the receiver would read it as the start of a pair.
    /// </summary>
    private IEnumerable<byte> EscapeBytes(IEnumerable<byte> data)
    {
        var frameToTransmit = new List<byte>();

        foreach (byte @byte in data)
            if (@byte == _sofByte || @byte == _eofByte)
            {
                frameToTransmit.Add(_escapeByte1);
                frameToTransmit.Add(_escapeByte2);
            }
            else if (@byte == _escapeByte1)
            {
                frameToTransmit.Add(_escapeByte1);
                frameToTransmit.Add(_escapeByte3);
            }
            else
            {
                frameToTransmit.Add(@byte);
            }

        return frameToTransmit.ToArray();
    }

    private IEnumerable<byte> ComposeDataWithSofAndEof(IEnumerable<byte> data)
    {
        var frameToTransmit = new List<byte> { _sofByte };
        frameToTransmit.AddRange(data);
        frameToTransmit.Add(_eofByte);
        return frameToTransmit;
    }

    private static IEnumerable<byte> ComposeDataWithCrc(IEnumerable<byte> data, ushort crc)
    {
        var frameToTransmit = new List<byte>();
        frameToTransmit.AddRange(data);
        frameToTransmit.Add((byte)(crc >> 8)); // MSB
        frameToTransmit.Add((byte)(crc & 0xFF)); // LSB
        return frameToTransmit.ToArray();
    }

    /// <summary>
    /// Rebuilds the value from the Msb and Lsb helpers with Msb in the high byte;
    /// ComposeDataWithCrc then splits it again by shifting.
    /// </summary>
    private static ushort CalculateCrc16MsbLsb(byte[] data)
    {
        ushort crc = Crc16CcittCalculator.CalculateCrc(data);
        byte msb = crc.Msb();
        byte lsb = crc.Lsb();
        ushort msbLsb = (ushort)((msb << 8) | lsb);
        return msbLsb;
    }
}
