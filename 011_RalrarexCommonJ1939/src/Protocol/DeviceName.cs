using System.Buffers.Binary;

namespace Ralrarex.Common.J1939.Protocol;

/// <summary>
/// The 64-bit NAME a node claims its address with (J1939-81). The value is held as the network
/// management reads it, the eight bytes of the address claim taken in big-endian order; the NAME
/// itself travels least significant byte first, so its fields are read from the reversed value.
/// </summary>
public class DeviceName
{
    public DeviceName(ulong value)
    {
        Value = value;
    }

    public ulong Value { get; }

    /// <summary>
    /// Bits 0-20 of the NAME.
    /// </summary>
    public int IdentityNumber => (int)(Name & 0x1FFFFF);

    /// <summary>
    /// Bits 21-31 of the NAME.
    /// </summary>
    public int ManufacturerCode => (int)((Name >> 21) & 0x7FF);

    /// <summary>
    /// Bits 32-34 of the NAME.
    /// </summary>
    public int EcuInstance => (int)((Name >> 32) & 0x7);

    public int FunctionInstance => (int)((Name >> 35) & 0x1F);

    public int Function => (int)((Name >> 40) & 0xFF);

    public int VehicleSystem => (int)((Name >> 49) & 0x7F);

    public int VehicleSystemInstance => (int)((Name >> 56) & 0xF);

    public int IndustryGroup => (int)((Name >> 60) & 0x7);

    public bool ArbitraryAddressCapable => (Name >> 63) == 1;

    private ulong Name => BinaryPrimitives.ReverseEndianness(Value);
}
