/*
 * Serves typed reads of IO-Link data items from one byte array supplied at construction, not from
 * the device. Every Read passes that same array, with the requested item's record bit offset, to
 * the item's own FromBytes and converts or casts the result to the accessor's return type.
 * IsOverlayFor decides which items this accessor answers for, and CanWrite reports writing as
 * unsupported.
 */
using System;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Devices.IoLink.Variables
{
    public class CachedSubindexDataItemAccessor : IDataItemAccessorOverlay
    {
        /// <summary>
        /// The item whose index this overlay covers; only its Index is read, in IsOverlayFor.
        /// </summary>
        private readonly DataItemBase _item;
        /// <summary>
        /// Raw bytes of the whole index; each subindex is decoded from this array by its own bit
        /// offset, so it must hold the complete record.
        /// </summary>
        private readonly byte[] _completeIndex;

        public CachedSubindexDataItemAccessor(DataItemBase item, byte[] completeIndex)
        {
            _item = item;
            _completeIndex = completeIndex;
        }
        public bool CanRead => true;

        public bool CanWrite => false;

        public byte[] Read(OctetStringItem item)
        {
            var bytes = ReadItem(item, out var bitOffset);
            return item.FromBytes(bytes, bitOffset) as byte[];
        }

        public void Write(OctetStringItem item, byte[] value)
        {
            WriteItem(item, () => item.ToBytes(value));
        }

        /// <summary>
        /// FromBytes returns an object, so Convert.ToInt64 widens whatever integer type it
        /// produced; the other numeric reads use Convert the same way.
        /// </summary>
        public long Read(IntegerItem item)
        {
            var bytes = ReadItem(item, out var bitOffset);
            return Convert.ToInt64(item.FromBytes(bytes, bitOffset));
        }

        public void Write(IntegerItem item, long value)
        {
            WriteItem(item, () => item.ToBytes(value));
        }

        public ulong Read(UIntegerItem item)
        {
            var bytes = ReadItem(item, out var bitOffset);
            return Convert.ToUInt64(item.FromBytes(bytes, bitOffset));
        }

        public void Write(UIntegerItem item, ulong value)
        {
            WriteItem(item, () => item.ToBytes(value));
        }

        public float Read(FloatItem item)
        {
            var bytes = ReadItem(item, out var bitOffset);
            return Convert.ToSingle(item.FromBytes(bytes, bitOffset));
        }

        public void Write(FloatItem item, float value)
        {
            WriteItem(item, () => item.ToBytes(value));
        }

        public string Read(StringItem item)
        {
            var bytes = ReadItem(item, out var bitOffset);
            return item.FromBytes(bytes, bitOffset).ToString();
        }

        public void Write(StringItem item, string value)
        {
            WriteItem(item, () => item.ToBytes(value));
        }

        public bool Read(BooleanItem item)
        {
            var bytes = ReadItem(item, out var bitOffset);
            return Convert.ToBoolean(item.FromBytes(bytes, bitOffset));
        }

        public DateTime Read(TimeItem item)
        {
            var bytes = ReadItem(item, out var bitOffset);
            return (DateTime)item.FromBytes(bytes, bitOffset);
        }

        public TimeSpan Read(TimeSpanItem item)
        {
            var bytes = ReadItem(item, out var bitOffset);
            return (TimeSpan)item.FromBytes(bytes, bitOffset);
        }

        /// <summary>
        /// A composite is returned as the raw cached array, with no bit offset applied and no
        /// decoding.
        /// </summary>
        public byte[] Read(CompositeItem item)
        {
            return ReadItem(item, out _);
        }

        public void Write(BooleanItem item, bool value)
        {
            WriteItem(item, () => item.ToBytes(value));
        }

        public void Write(TimeItem item, DateTime value)
        {
            WriteItem(item, () => item.ToBytes(value));
        }

        public void Write(TimeSpanItem item, TimeSpan value)
        {
            WriteItem(item, () => item.ToBytes(value));
        }

        /// <summary>
        /// Matches the covered item itself or any item whose parent has the same index: with index
        /// 40, both the record item 40 and a subindex whose ParentItem has index 40 match. A null
        /// ParentItem compares as null and fails that test.
        /// </summary>
        public bool IsOverlayFor(DataItemBase dataItem)
        {
            return dataItem.Index == _item.Index ||
                   dataItem.ParentItem?.Index == _item.Index;
        }
        
        private void WriteItem(DataItemBase dataItem, Func<byte[]> getBytes)
        {
        }
        
        /// <summary>
        /// Reads nothing new: returns the cached array unchanged and reports where the item sits
        /// inside it through bitOffset.
        /// </summary>
        private byte[] ReadItem(DataItemBase dataItem, out ushort bitOffset)
        {
            bitOffset = dataItem.RecordInfo.BitOffset;
            return _completeIndex;
        }
    }
}
