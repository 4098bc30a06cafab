/*
 * Unit for a length value, bits or bytes; Bit is zero.
 */
namespace Ralrarex.Common.Devices.IoLink;

public enum LengthUnit
{
    Bit,
    Byte
}
