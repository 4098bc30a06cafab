/*
 * Writes a sub-item's bits into the byte value of its parent composite item. MergeToCompositeValue
 * takes a numeric value and expands both it and the current parent bytes into bit lists. It
 * inserts the new bits at the item's bit offset and converts the result back to bytes.
 * MergeToCompositeValueInternal takes a ready bit list instead and overwrites the bits in place
 * through BitArray and the private Insert.
 */
using System.Collections;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.Flex.Utils;
public static class CompositeVariableHelper
{
    public static byte[] MergeToCompositeValue(IDataItem item, ulong newValue, byte[] currentValue)
    {
        List<int> insertBits = BitExtractor.UlongToBitList(newValue, item.BitLength);
        // Both bit lists are reversed here, and the merged list is reversed back before
        // conversion, so the bit offset counts within the reversed order. These three reversals
        // must change together.
        insertBits.Reverse();

        if (insertBits.Count > item.ParentItem.BitLength)
        {
            throw new ArgumentException($"Data must be <= {item.ParentItem.BitLength} bit, got {insertBits.Count}");
        }

        // current data item buffer as bit list
        List<int> currentBits = BitExtractor.UlongToBitList(VariableDataConverter.BytesToUInteger(item.ParentItem, currentValue), item.ParentItem.BitLength);
        currentBits.Reverse();

        // list containing merged data items
        List<int> reversedMergedBits = BitExtractor.Insert(currentBits, item.GetBitOffset(), insertBits);
        var merged = BitExtractor.ConvertBitsToUlong(reversedMergedBits.Reverse<int>());

        return VariableDataConverter.UIntegerToBytes(item.ParentItem, merged);
    }

    public static byte[] MergeToCompositeValueInternal(IDataItem item, byte[] currentValue, List<int> insertBits)
    {
        if (insertBits.Count > item.ParentItem.BitLength)
        {
            throw new ArgumentException($"Data must be <= {item.ParentItem.BitLength} bits, got {insertBits.Count}");
        }

        // current data item buffer as bit list
        var currentBits = new BitArray(currentValue).OfType<bool>().ToArray();
        // BitArray numbers bits from the least significant bit of the first byte. Offset 9 with
        // two insert bits therefore overwrites bits 1 and 2 of byte 1. Insert throws if the range
        // runs past currentValue.Length * 8.
        Insert(new BitArray(insertBits.Select(x => x == 1).ToArray()), currentBits, item.GetBitOffset());

        return new BitArray(currentBits).ToByteArray();
    }

    private static void Insert(BitArray insertBits, bool[] target, int offset)
    {
        if (offset + insertBits.Count > target.Length)
        {
            throw new ArgumentException("Insert range exceeds target bit list length.");
        }

        insertBits.CopyTo(target, offset);
    }
}
