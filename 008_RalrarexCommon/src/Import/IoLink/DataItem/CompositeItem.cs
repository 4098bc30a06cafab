using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.Loader.V1_1_3;

namespace Ralrarex.Common.Import.IoLink.DataItem
{
    /// <summary>
    /// An item made of sub-items, each placed by its RecordInfo (subindex and bit offset).
    /// </summary>
    public abstract class CompositeItem : DataItemBase, ICompositeDataItem
    {
        protected CompositeItem(string id, DataType dataType, bool isSubIndexAccessSupported) : base(id, dataType)
        {
            IsSubIndexAccessSupported = isSubIndexAccessSupported;
        }

        public List<DataItemBase> Items { get; set; } = new List<DataItemBase>();

        /// <summary>
        /// The sub-items as the tables read a composite item (a copy of the list).
        /// </summary>
        List<IDataItem> ICompositeDataItem.Items => Items.Cast<IDataItem>().ToList();

        /// <summary>
        /// False when the device only reads and writes the whole item, so a sub-item is changed by
        /// read, modify and write of the whole.
        /// </summary>
        public bool IsSubIndexAccessSupported { get; }

        /// <summary>
        /// The direct parameter page 2 is reached as a whole, never by subindex.
        /// </summary>
        public bool IsDirectParameterOverlay => Id == Constants.DirectParameters2Id;

        public void AddItem(DataItemBase item)
        {
            Items.Add(item);
        }
    }

    public class RecordItem : CompositeItem
    {
        private readonly int _bitLength;

        public RecordItem(string id, RecordT recordT) : base(id, DataType.Record, recordT.subindexAccessSupported)
        {
            _bitLength = recordT.bitLength;
        }

        public override int BitLength => _bitLength;
    }

    /// <summary>
    /// Elements of one type; the width is the sum of the elements' widths.
    /// </summary>
    public class ArrayItem : CompositeItem
    {
        public ArrayItem(string id, ArrayT arrayT) : base(id, DataType.Array, arrayT.subindexAccessSupported)
        {
        }

        public override int BitLength => Items.Sum(i => i.BitLength);
    }

    /// <summary>
    /// The array of event codes a device reports as its detailed device status.
    /// </summary>
    public class DetailedDeviceStatusItem : ArrayItem
    {
        public DetailedDeviceStatusItem(string id, ArrayT arrayT) : base(id, arrayT)
        {
        }
    }

    /// <summary>
    /// Process data whose layout depends on a condition variable; the layout itself is given by
    /// the process data collection.
    /// </summary>
    public class ProcessDataInUnionItem : DataItemBase
    {
        public ProcessDataInUnionItem(string id, ProcessDataInUnionT processDataInUnionT) : base(id, DataType.Undefined)
        {
        }

        public override int BitLength => 0;
    }

    public class ProcessDataOutUnionItem : DataItemBase
    {
        public ProcessDataOutUnionItem(string id, ProcessDataOutUnionT processDataOutUnionT) : base(id, DataType.Undefined)
        {
        }

        public override int BitLength => 0;
    }
}
