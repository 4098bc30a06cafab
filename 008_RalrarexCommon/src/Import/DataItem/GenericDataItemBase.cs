using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Signals;
using Range = Ralrarex.Common.Import.IoLink.DataItem.Range;

namespace Ralrarex.Common.Import.DataItem
{
    /// <summary>
    /// A data item described only by its metadata, as the device descriptions that are no IODD
    /// build them: id, name, type, access, bit length, range and description are each read from
    /// their metadata entry, and setting one replaces that entry.
    /// </summary>
    public abstract class GenericDataItemBase : IDataItem
    {
        private readonly List<IMetaData> _metaData;

        protected GenericDataItemBase(IEnumerable<IMetaData> metaData)
        {
            _metaData = metaData?.ToList() ?? new List<IMetaData>();
        }

        public DataType DataType
        {
            get => GetValue<DataTypeMetaData, DataType>();
            set => Replace(new DataTypeMetaData(value));
        }

        public string Name
        {
            get => GetValue<NameMetaData, string>();
            set => Replace(new NameMetaData(value));
        }

        public string Id
        {
            get => GetValue<IdMetaData, string>();
            set => Replace(new IdMetaData(value));
        }

        public int Index
        {
            get => GetValue<IndexMetaData, int>();
            set => Replace(new IndexMetaData(value));
        }

        public virtual int BitLength => GetValue<BitLengthMetaData, int>();

        public string Description
        {
            get => GetValue<DescriptionMetaData, string>();
            set => Replace(new DescriptionMetaData(value));
        }

        public Access AccessRights => GetValue<AccessMetaData, Access>();

        public bool IsReadable => AccessRights == Access.ReadOnly || AccessRights == Access.ReadWrite;
        public bool IsWritable => AccessRights == Access.WriteOnly || AccessRights == Access.ReadWrite;

        /// <summary>
        /// True for an item held inside another item.
        /// </summary>
        public bool IsRecordItem => ParentItem != null;

        /// <summary>
        /// The data item range behind the range metadata; null without one.
        /// </summary>
        public Range Range => (GetValue<RangeMetaData, Signals.IRange>() as RangeAdapter)?.Range;

        public IDataItem ParentItem { get; set; }

        /// <summary>
        /// Value of the first metadata entry of the given type, or the default when there is none.
        /// </summary>
        public TValue GetValue<TMetaData, TValue>() where TMetaData : IMetaData<TValue>
        {
            var metaData = _metaData.OfType<TMetaData>().FirstOrDefault();
            return metaData == null ? default : metaData.Value;
        }

        private void Replace<TMetaData>(TMetaData metaData) where TMetaData : IMetaData
        {
            _metaData.RemoveAll(m => m is TMetaData);
            _metaData.Add(metaData);
        }
    }
}
