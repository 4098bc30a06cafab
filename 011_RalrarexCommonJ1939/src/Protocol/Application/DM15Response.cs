/*
 * Unpacks an eight-byte DM15 memory access response in the DM14 layout: status in bits 1 to 3 of
 * byte 1, a 24-bit error indicator in bytes 2 to 4 low byte first, the EDPC extension in byte 5
 * and the seed in bytes 6 and 7.
 */
using System.Buffers.Binary;
using PacketDotNet.Utils.Converters;

namespace Ralrarex.Common.J1939.Protocol.Application;

public class DM15Response
{
    private DM15Response(byte[] data)
    {
        Length = (ushort)((((data[1] & 0xE0) >> 5) << 8) | data[0]);
        Status = (byte)((data[1] & Utils.GetBitMask(1, 4)) >> 1);
        ErrorIndicator = ((uint)data[4] << 16) | ((uint)data[3] << 8) | (data[2]);
        EdpcExtension = data[5];
        // BitConverter follows the host byte order; on a little-endian host bytes 34 12 give seed
        // 0x3412, which ApplicationLayer swaps back into the key.
        Seed = BitConverter.ToUInt16(data.Skip(6).Take(2).Reverse().ToArray(), 0);
        Data = data;
    }

    public ushort Length { get; }

    public byte Status { get; private set; }

    public uint ErrorIndicator { get; private set; }

    public byte EdpcExtension { get; private set; }

    public ushort Seed { get; private set; }

    public byte[] Data { get; }

    public static DM15Response Parse(byte[] data)
    {
        return new DM15Response(data);
    }

    public static string StatusToString(byte status)
    {
        switch (status)
        {
            case 0x00:
                return "Proceed";
            case 0x01:
                return "Busy";
            case 0x02:
                return "SAE Reserved";
            case 0x03:
                return "SAE Reserved";
            case 0x04:
                return "Operation Completed";
            case 0x05:
                return "Operation Failed";
            case 0x06:
                return "SAE Reserved";
            case 0x07:
                return "SAE Reserved";
            default:
                throw new ArgumentOutOfRangeException(nameof(status), $"Value {status} not defined.");
        }
    }
}
