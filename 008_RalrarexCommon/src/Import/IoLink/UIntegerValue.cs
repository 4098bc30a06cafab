/*
 * Holds one unsigned 64-bit value behind the IValue interface.
 */
namespace Ralrarex.Common.Import.IoLink;

public class UIntegerValue : IValue
{
    public ulong Value { get; set; }
}
