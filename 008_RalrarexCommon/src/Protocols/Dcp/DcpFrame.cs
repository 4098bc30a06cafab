using System.Collections.Generic;
using System.IO;

namespace Ralrarex.Common.Protocols.Dcp;

/// <summary>
/// A PROFINET DCP telegram, the payload of an Ethernet frame of type 0x8892: frame id, service id
/// and type, transaction id (Xid), response delay, data length and the blocks.
/// </summary>
public class DcpFrame : IProfinetSerialize, IProfinetDeserialize
{
    public const ushort FrameIdGetSet = 0xFEFD;
    public const ushort FrameIdIdentifyRequest = 0xFEFE;
    public const ushort FrameIdIdentifyResponse = 0xFEFF;

    public const byte ServiceIdSet = 0x04;
    public const byte ServiceIdIdentify = 0x05;

    public const byte ServiceTypeRequest = 0x00;
    public const byte ServiceTypeResponseSuccess = 0x01;

    private const int HeaderLength = 12;

    public ushort FrameId { get; set; }

    public byte ServiceId { get; set; }

    public byte ServiceType { get; set; }

    public uint Xid { get; set; }

    /// <summary>
    /// In an identify request, the factor of 10 ms within which the devices spread their answers;
    /// reserved (0) in the other telegrams.
    /// </summary>
    public ushort ResponseDelay { get; set; }

    public List<DcpBlock> Blocks { get; set; } = [];

    public int Serialize(Stream buffer)
    {
        var dataLength = 0;
        Blocks.ForEach(b => dataLength += b.WireLength);

        WriteUInt16(buffer, FrameId);
        buffer.WriteByte(ServiceId);
        buffer.WriteByte(ServiceType);
        WriteUInt16(buffer, (ushort)(Xid >> 16));
        WriteUInt16(buffer, (ushort)Xid);
        WriteUInt16(buffer, ResponseDelay);
        WriteUInt16(buffer, (ushort)dataLength);
        Blocks.ForEach(b => b.Serialize(buffer));

        return HeaderLength + dataLength;
    }

    /// <summary>
    /// Reads a telegram; a block that runs past the data length ends the telegram with an
    /// <see cref="EndOfStreamException" />.
    /// </summary>
    public int Deserialize(Stream buffer)
    {
        var header = new byte[HeaderLength];
        buffer.ReadExactly(header);
        FrameId = (ushort)((header[0] << 8) | header[1]);
        ServiceId = header[2];
        ServiceType = header[3];
        Xid = (uint)((header[4] << 24) | (header[5] << 16) | (header[6] << 8) | header[7]);
        ResponseDelay = (ushort)((header[8] << 8) | header[9]);
        var dataLength = (header[10] << 8) | header[11];

        var data = new byte[dataLength];
        buffer.ReadExactly(data);
        using var blocks = new MemoryStream(data);
        Blocks = [];

        while (blocks.Position < blocks.Length)
        {
            var block = new DcpBlock();
            block.Deserialize(blocks);
            Blocks.Add(block);
        }

        return HeaderLength + dataLength;
    }

    private static void WriteUInt16(Stream buffer, ushort value)
    {
        buffer.WriteByte((byte)(value >> 8));
        buffer.WriteByte((byte)value);
    }
}
