namespace Ralrarex.Common.J1939.Protocol.Application;

/// <summary>
/// Decodes one DM1 frame. Data that is not exactly 8 bytes leaves every property at zero or null.
/// </summary>
public class DM01Message
{
    public DM01Message(byte[] data, byte? sourceAddress = null)
    {
        if (data.Length != 8) return;
        LampState = data.Take(1).ToArray()[0];
        FlashLampState = data.Skip(1).Take(1).ToArray()[0];

        var bytes = data.Skip(2).Take(4).ToArray();
        // Only the top 3 bits of byte 4 belong to the SPN, as its bits 16 to 18. The low 5 bits
        // hold the FMI.
        bytes[2] = (byte)((bytes[2] & 0xE0) >> 5);
        bytes[3] = 0;
        Spn = BitConverter.ToUInt32(bytes, 0);

        var bytes1 = data.Skip(4).Take(1).ToArray();
        Fmi = (byte)(bytes1[0] & 0x1F);
        Count = (byte)(data[5] & 0x7F);
        if (sourceAddress != null) SourceAddress = sourceAddress;
    }

    public byte Count { get; set; }


    public byte Fmi { get; set; }

    public byte FlashLampState { get; set; }

    public byte LampState { get; set; }

    public byte? SourceAddress { get; set; }


    public uint Spn { get; set; }
}
