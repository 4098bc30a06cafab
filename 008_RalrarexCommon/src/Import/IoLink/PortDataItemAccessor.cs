/*
 * Reads and writes typed device data items through an IPortApi. Each typed Read fetches raw bytes
 * with ReadItem and decodes them with the item's FromBytes at the returned bit offset. Each typed
 * Write hands WriteItem a delegate that encodes the value with ToBytes. Items under a composite
 * parent are either accessed by sub-index, or read and written as the whole parent parameter with
 * the item located by its bit offset. Items outside a composite are written as a whole parameter
 * at sub-index 0.
 */
using System;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

namespace Ralrarex.Common.Import.IoLink;

public class PortDataItemAccessor : IDataItemAccessor
{
    /// <summary>
    /// Every read and write goes through this port. The instance holds no other state.
    /// </summary>
    private readonly IPortApi _portApi;

    public PortDataItemAccessor(IPortApi portApi)
    {
        _portApi = portApi;
    }

    public byte[] Read(DataItem.OctetStringItem item)
    {
        var value = ReadItem(item, out var bitOffset);
        return (item.FromBytes(value, bitOffset) as byte[])!;
    }

    public void Write(DataItem.OctetStringItem item, byte[] value)
    {
        WriteItem(item, () => item.ToBytes(value));
    }

    public long Read(DataItem.IntegerItem item)
    {
        var value = ReadItem(item, out var bitOffset);
        return Convert.ToInt64(item.FromBytes(value, bitOffset));
    }

    public void Write(DataItem.IntegerItem item, long value)
    {
        WriteItem(item, () => item.ToBytes(value));
    }

    public ulong Read(DataItem.UIntegerItem item)
    {
        var value = ReadItem(item, out var bitOffset);
        return Convert.ToUInt64(item.FromBytes(value, bitOffset));
    }

    public void Write(DataItem.UIntegerItem item, ulong value)
    {
        WriteItem(item, () => item.ToBytes(value));
    }

    public float Read(DataItem.FloatItem item)
    {
        var value = ReadItem(item, out var bitOffset);
        return Convert.ToSingle(item.FromBytes(value, bitOffset));
    }

    public void Write(DataItem.FloatItem item, float value)
    {
        WriteItem(item, () => item.ToBytes(value));
    }

    public string Read(DataItem.StringItem item)
    {
        var value = ReadItem(item, out var bitOffset);
        return item.FromBytes(value, bitOffset).ToString()!;
    }

    public void Write(DataItem.StringItem item, string value)
    {
        WriteItem(item, () => item.ToBytes(value));
    }

    public bool Read(DataItem.BooleanItem item)
    {
        var value = ReadItem(item, out var bitOffset);
        return Convert.ToBoolean(item.FromBytes(value, bitOffset));
    }

    public DateTime Read(DataItem.TimeItem item)
    {
        var value = ReadItem(item, out var bitOffset);
        return (DateTime)item.FromBytes(value, bitOffset);
    }

    public TimeSpan Read(DataItem.TimeSpanItem item)
    {
        var value = ReadItem(item, out var bitOffset);
        return (TimeSpan)item.FromBytes(value, bitOffset);
    }

    public byte[] Read(DataItem.CompositeItem item)
    {
        // A composite is returned as raw bytes. The bit offset is dropped because composites are
        // never decoded here.
        return ReadItem(item, out _)!;
    }

    public void Write(DataItem.BooleanItem item, bool value)
    {
        WriteItem(item, () => item.ToBytes(value));
    }

    public void Write(DataItem.TimeItem item, DateTime value)
    {
        WriteItem(item, () => item.ToBytes(value));
    }

    public void Write(DataItem.TimeSpanItem item, TimeSpan value)
    {
        WriteItem(item, () => item.ToBytes(value));
    }

    /// <summary>
    /// Encoding is passed as a delegate so no bytes are produced until both checks pass. In the
    /// buffered path, it also runs only after the current parameter bytes are read.
    /// </summary>
    private void WriteItem(DataItem.DataItemBase dataItem, Func<byte[]> getBytes)
    {
        // A null item is reported as ArgumentException, not ArgumentNullException.
        if (dataItem == null)
        {
            throw new ArgumentException("Item is null");
        }

        if (!dataItem.IsWritable)
        {
            throw new ArgumentException("Item is not writable");
        }

        // Direct sub-index writes need sub-index support and no direct-parameter overlay. Anything
        // else takes the read-modify-write path.
        if (dataItem.ParentItem is DataItem.CompositeItem ci)
        {
            // composite item
            if (ci.IsSubIndexAccessSupported && !ci.IsDirectParameterOverlay)
            {
                // write sub index directly
                _portApi.WriteParameter(ci.Index, dataItem.RecordInfo.SubIndex, getBytes());
            }
            else
            {
                // PDOut bits should be read/modified/write
                var offset = dataItem.RecordInfo.BitOffset;
                // The whole parent parameter is read at sub-index 0 with the parent's bit length.
                // Writing it back then keeps every other field of the parent as it was.
                var cyclicBytes = _portApi.ReadParameter(ci.Index, 0, dataItem.ParentItem.BitLength);

                var newValue = getBytes();
                var bitLength = GetBitLength(dataItem);

                // Example: a boolean at bit offset 5 in a 16-bit parent gives 2 read bytes. One
                // bit is placed at offset 5, and the full 2 bytes go back to the parent index.
                BitPositioner.PutBits(cyclicBytes, newValue, bitLength, offset);
                _portApi.WriteParameter(ci.Index, 0, cyclicBytes);
            }
        }
        else
        {
            // write full parameter arry
            _portApi.WriteParameter(dataItem.Index, 0, getBytes());
        }
    }

    /// <summary>
    /// Gives the width of the bit field that PutBits replaces. Booleans are 1 bit, floats 32,
    /// strings 8 bits per fixed character, and any other type uses the item's own bit length.
    /// </summary>
    private int GetBitLength(DataItem.DataItemBase dataItem)
    {
        if (dataItem is DataItem.BooleanItem)
        {
            return 1;
        }

        if (dataItem is DataItem.UIntegerItem ui)
        {
            return ui.BitLength;
        }

        if (dataItem is DataItem.IntegerItem i)
        {
            return i.BitLength;
        }

        if (dataItem is DataItem.FloatItem)
        {
            return 32;
        }

        if (dataItem is DataItem.StringItem s)
        {
            // A string with FixedLength 4 gives 32 bits.
            return s.FixedLength * 8;
        }

        return dataItem.BitLength;
    }

    /// <summary>
    /// Returns null for a null or unreadable item, where WriteItem throws. The caller's FromBytes
    /// then receives null.
    /// </summary>
    private byte[]? ReadItem(DataItem.DataItemBase dataItem, out ushort bitOffset)
    {
        bitOffset = 0;
        if (dataItem is not { IsReadable: true })
        {
            return null;
        }

        var index = dataItem.Index;
        byte subIndex = 0;
        var directParameterysSupported = true;
        var bitLength = dataItem.BitLength;

        // Any child item is addressed through its parent's index, not its own.
        if (dataItem.ParentItem != null)
        {
            // record item
            index = dataItem.ParentItem.Index;
        }

        // Composite
        if (dataItem.ParentItem is DataItem.CompositeItem ci)
        {
            // The same rule as in WriteItem. When direct access is not possible, the parent's full
            // bit length is read, so the child must be cut out later by bit offset.
            directParameterysSupported = ci.IsSubIndexAccessSupported && !ci.IsDirectParameterOverlay;
            if (!directParameterysSupported)
            {
                // read entire PdIn into buffer
                bitLength = ci.BitLength;
            }
        }

        // RecordItem
        if (dataItem.RecordInfo != null)
        {
            subIndex = dataItem.RecordInfo.SubIndex;

            // In buffered mode, the record's bit offset locates the child inside the parent bytes.
            // In direct mode, the sub-index alone selects it.
            if (!directParameterysSupported)
            {
                bitOffset = dataItem.RecordInfo.BitOffset;
            }
        }

        // This keeps the two modes consistent even when RecordInfo is null. Buffered mode always
        // reads sub-index 0, and direct mode always reports offset 0.
        if (!directParameterysSupported)
        {
            subIndex = 0;
        }
        else
        {
            bitOffset = 0;
        }
        var bytes = _portApi.ReadParameter(index, subIndex, bitLength);

        // For example, 12 bits gives Math.Ceiling(1.5) = 2. Only replies longer than this are
        // rejected; shorter replies are returned unchanged.
        var expectedMinBytes = Math.Ceiling(bitLength / 8d);
        if (bytes.Length > expectedMinBytes)
        {
            throw new InvalidOperationException($"Received {bytes.Length} byte, expected {expectedMinBytes} byte,");
        }

        return bytes;
    }
}
