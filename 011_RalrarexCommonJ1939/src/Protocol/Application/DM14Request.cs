/*
 * Packs and unpacks the eight-byte DM14 memory access request. Create range-checks the fields and
 * ORs them into one 64-bit value written big-endian, so bit 63 is the top bit of Data[0]. Parse
 * reads the fields back from received bytes.
 */
using System.Buffers.Binary;
using PacketDotNet.Utils.Converters;

namespace Ralrarex.Common.J1939.Protocol.Application;

public class DM14Request
{
    private DM14Request(ushort length, uint address, byte addressExtension, byte command, byte pointerType,
        ushort userKey)
    {
        // Ranges: length 11 bits (0 to 2047), pointer type 0 or 1, command 0 to 7, address 24
        // bits.
        if (length > Math.Pow(2, 11) - 1) throw new Exception("Defined length is too long!");

        if (pointerType > 1) throw new Exception("Defined pointerType out of range!");

        if (command > 0x7) throw new Exception("Defined command out of range!");

        if (address > Math.Pow(2, 24) - 1) throw new Exception("Defined address out of range!");

        if (userKey > Math.Pow(2, 16) - 1) throw new Exception("Defined userKey out of range!");

        Length = length;
        Address = address;
        AddressExtension = addressExtension;
        Command = command;
        PointerType = pointerType;
        Key = userKey;
        ulong data = 0;

        // The low eight length bits go to byte 0. Bits 8 to 10, shifted by 45, land in bits 5 to 7
        // of byte 1, so length 0x2FF gives FF, then 0x40.
        var constLength = (ulong)length & Utils.GetBitMask(0, 8);
        constLength <<= 56;
        data |= constLength;
        constLength = (ulong)length & Utils.GetBitMask(8, 11);
        constLength <<= 45;
        data |= constLength;

        // Byte 1 also carries the pointer type in bit 4, the command in bits 1 to 3 and a fixed 1
        // in bit 0: pointer type 1, command 2 and length 1 give 0x15.
        var constPointerType = (ulong)pointerType & Utils.GetBitMask(0, 1);
        constPointerType <<= 52;
        data |= constPointerType;
        var constCommand = (ulong)command & Utils.GetBitMask(0, 3);
        constCommand <<= 49;
        data |= constCommand;
        var constDirection = 1ul & Utils.GetBitMask(0, 1);
        constDirection <<= 48;
        data |= constDirection;
        var constAddress = BinaryPrimitives.ReverseEndianness(address & Utils.GetBitMask(0, 24));
        constAddress >>= 16;
        data |= constAddress;
        var constAddressExtension = (ulong)addressExtension;
        constAddressExtension <<= 16;
        data |= constAddressExtension;
        // The key is byte-swapped into the lowest 16 bits, so key 0x1234 becomes bytes 6 and 7
        // equal to 34 12.
        var constKey = BinaryPrimitives.ReverseEndianness(userKey) & Utils.GetBitMask(0, 16);
        data |= constKey;

        Data = EndianBitConverter.Big.GetBytes(data);
    }

    private DM14Request(byte[] data)
    {
        // The top 3 bits of byte 1 are shifted up to bits 8 to 10 of the length.
        Length = (ushort)((((data[1] & 0xE0) >> 5) << 8) | data[0]);
        Command = (byte)((data[1] & Utils.GetBitMask(1, 4)) >> 1);
        PointerType = (byte)((data[1] & Utils.GetBitMask(4, 5)) >> 4);
        // Bytes 2 to 4 form the address low byte first: 56 34 12 gives 0x123456.
        Address = ((uint)data[4] << 16) | ((uint)data[3] << 8) | (data[2]);
        AddressExtension = data[5];
        // Reversing bytes 6 and 7 before a big-endian read gives a low-byte-first key, the inverse
        // of Create: 34 12 gives 0x1234.
        Key = BinaryPrimitives.ReadUInt16BigEndian(data.Skip(6).Take(2).Reverse().ToArray());
    }

    public ushort Length { get; private set; }

    public uint Address { get; private set; }

    public byte AddressExtension { get; private set; }

    public byte Command { get; private set; }

    public byte PointerType { get; set; }

    public ushort Key { get; set; }

    public byte[] Data { get; private set; }

    public static DM14Request Create(ushort length, uint address, byte addressExtension, byte command, byte pointerType,
        ushort userKey)
    {
        return new DM14Request(length, address, addressExtension, command, pointerType, userKey);
    }

    /// <summary>
    /// No length check happens; arrays shorter than eight bytes make the indexing or key read
    /// throw.
    /// </summary>
    public static DM14Request Parse(byte[] data)
    {
        return new DM14Request(data);
    }

    public static string PointerTypeToString(byte pointerType)
    {
        switch (pointerType)
        {
            case 0x00:
                return "Direct memory addressing";
            case 0x01:
                return "Directed spatial addressing";
            default:
                throw new ArgumentOutOfRangeException(nameof(pointerType), $"Value {pointerType} not defined.");
        }
    }


    /// <summary>
    /// Names commands 0 to 7, the range Create accepts; higher values throw.
    /// </summary>
    public static string CommandToString(byte command)
    {
        switch (command)
        {
            case 0x00:
                return "Erase";
            case 0x01:
                return "Read";
            case 0x2:
                return "Write";
            case 0x03:
                return "Status Request";
            case 0x04:
                return "Operation Completed";
            case 0x05:
                return "Operation Failed";
            case 0x06:
                return "Boot Load";
            case 0x07:
                return "EDCP Generation";
            default:
                throw new ArgumentOutOfRangeException(nameof(command), $"Value {command} not defined.");
        }
    }
}
