/*
 * Places one bit of a process data element by octet number, absolute bit offset and the bit's
 * position inside the element.
 */
namespace Ralrarex.Visuals.Utils.ProcessDataViewer;

public class ElementBitDescription
{
    public ElementBitDescription(int octet, int bitOffset, int elementBit)
    {
        Octet = octet;
        BitOffset = bitOffset;
        ElementBit = elementBit;
    }

    public int Octet { get; }
    public int BitOffset { get; }
    public int ElementBit { get; }
}
