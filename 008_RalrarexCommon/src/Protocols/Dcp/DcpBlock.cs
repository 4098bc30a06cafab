using System.IO;

namespace Ralrarex.Common.Protocols.Dcp;

/// <summary>
/// One block of a DCP telegram: option, suboption, length and data. The data of a response block
/// start with its block info, those of a set request with the block qualifier. On the wire a block
/// of odd length is padded with one byte.
/// </summary>
public class DcpBlock : IProfinetSerialize, IProfinetDeserialize
{
    public const byte OptionIp = 0x01;
    public const byte OptionDevice = 0x02;
    public const byte OptionControl = 0x05;
    public const byte OptionAllSelector = 0xFF;

    public const byte SuboptionIpMac = 0x01;
    public const byte SuboptionIpParameter = 0x02;
    public const byte SuboptionDeviceNameOfStation = 0x02;
    public const byte SuboptionDeviceId = 0x03;
    public const byte SuboptionControlResponse = 0x04;
    public const byte SuboptionAllSelector = 0xFF;

    public DcpBlock()
    {
    }

    public DcpBlock(byte option, byte suboption, byte[] data)
    {
        Option = option;
        Suboption = suboption;
        Data = data;
    }

    public byte Option { get; set; }

    public byte Suboption { get; set; }

    public byte[] Data { get; set; } = [];

    /// <summary>
    /// The bytes the block takes in a telegram, padding included.
    /// </summary>
    public int WireLength => 4 + Data.Length + Data.Length % 2;

    public int Serialize(Stream buffer)
    {
        buffer.WriteByte(Option);
        buffer.WriteByte(Suboption);
        buffer.WriteByte((byte)(Data.Length >> 8));
        buffer.WriteByte((byte)Data.Length);
        buffer.Write(Data, 0, Data.Length);

        if (Data.Length % 2 == 1)
        {
            buffer.WriteByte(0);
        }

        return WireLength;
    }

    public int Deserialize(Stream buffer)
    {
        var header = new byte[4];
        buffer.ReadExactly(header);
        Option = header[0];
        Suboption = header[1];
        Data = new byte[(header[2] << 8) | header[3]];
        buffer.ReadExactly(Data);

        if (Data.Length % 2 == 1 && buffer.Position < buffer.Length)
        {
            buffer.ReadByte();
        }

        return WireLength;
    }
}
