using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.Reference;
using Ralrarex.Common.Import.IoLink.Utils;
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Import.IoLink.DataItem
{
    /// <summary>
    /// One data item of a device description: a variable, a process data item or an item inside a
    /// record or array. The data type is kept as metadata, so every item answers
    /// GetValue&lt;DataTypeMetaData, DataType&gt;.
    /// </summary>
    public abstract class DataItemBase : IDataItem
    {
        private List<IMetaData> _metaData = new List<IMetaData>();

        protected DataItemBase(string id, DataType dataType)
        {
            Id = id;
            DataType = dataType;
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string DefaultValue { get; set; }
        public int Index { get; set; }
        public abstract int BitLength { get; }
        public Access AccessRights { get; set; }
        public bool ModifiesOtherVariables { get; set; }
        public bool Dynamic { get; set; }
        public Condition Condition { get; set; }

        /// <summary>
        /// Whether the item is a variable (read and written by ISDU) or process data; items inside
        /// a record or array leave it Unknown and take their parent's (GetCategory).
        /// </summary>
        public Category Category { get; set; }

        /// <summary>
        /// Position inside the parent record or array; null for an item of its own.
        /// </summary>
        public IRecordItemInfo RecordInfo { get; set; }
        public IDataItem ParentItem { get; set; }

        /// <summary>
        /// The named single values the description lists for this item.
        /// </summary>
        public List<SingleValueBase> ValueItems { get; private set; } = new List<SingleValueBase>();
        public Range Range { get; private set; }

        public bool IsReadable => AccessRights == Access.ReadOnly || AccessRights == Access.ReadWrite;
        public bool IsWritable => AccessRights == Access.WriteOnly || AccessRights == Access.ReadWrite;

        /// <summary>
        /// True for an item that lies inside a record or array.
        /// </summary>
        public bool IsRecordItem => RecordInfo != null;

        public DataType DataType
        {
            get => GetValue<DataTypeMetaData, DataType>();
            set
            {
                _metaData.RemoveAll(m => m is DataTypeMetaData);
                _metaData.Add(new DataTypeMetaData(value));
            }
        }

        /// <summary>
        /// Value of the first metadata entry of the given type, or the default when there is none.
        /// </summary>
        public TValue GetValue<TMetaData, TValue>() where TMetaData : IMetaData<TValue>
        {
            var metaData = _metaData.OfType<TMetaData>().FirstOrDefault();
            return metaData == null ? default : metaData.Value;
        }

        /// <summary>
        /// The named single value whose value reads as the given text, or null.
        /// </summary>
        public SingleValueBase FindValueItem(string value)
        {
            return ValueItems.FirstOrDefault(v => v.EqualsValue(value));
        }

        /// <summary>
        /// Adds entries that GetValue answers from.
        /// </summary>
        protected void AddMetaData(IEnumerable<IMetaData> metaData)
        {
            _metaData.AddRange(metaData);
        }

        public void SetRange(Range range)
        {
            Range = range;
        }

        /// <summary>
        /// Reads this item's value from the bytes of its parameter or process data; the field
        /// starts bitOffset bits from the end of the buffer.
        /// </summary>
        public object FromBytes(byte[] bytes, ushort bitOffset)
        {
            return IoLinkVariableDataConverter.FromBytes(bytes, bitOffset, this);
        }

        public byte[] ToBytes(object value)
        {
            return IoLinkVariableDataConverter.ToBytes(value, this);
        }

        /// <summary>
        /// Shallow copy with its own metadata and value lists; children are cloned by CloneDeep.
        /// </summary>
        public DataItemBase Clone()
        {
            var clone = (DataItemBase)MemberwiseClone();
            clone._metaData = new List<IMetaData>(_metaData);
            clone.ValueItems = new List<SingleValueBase>(ValueItems);
            return clone;
        }
    }
}
