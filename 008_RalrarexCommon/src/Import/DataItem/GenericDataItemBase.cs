using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Signals;

namespace Ralrarex.Common.Import.DataItem
{
    /// <summary>
    /// A data item described only by its metadata, as the device descriptions that are no IODD
    /// build them: id, type, name, index, access, description and range are taken from their
    /// metadata entries, the bit length is read from its entry; every entry answers GetValue.
    /// </summary>
    public abstract class GenericDataItemBase : DataItemBase
    {
        protected GenericDataItemBase(IEnumerable<IMetaData> metaData)
            : this(metaData?.ToList() ?? new List<IMetaData>())
        {
        }

        private GenericDataItemBase(List<IMetaData> metaData)
            : base(First<IdMetaData, string>(metaData), First<DataTypeMetaData, DataType>(metaData))
        {
            AddMetaData(metaData.Where(m => m is not DataTypeMetaData));
            Name = First<NameMetaData, string>(metaData);
            Description = First<DescriptionMetaData, string>(metaData);
            Index = First<IndexMetaData, int>(metaData);
            AccessRights = First<AccessMetaData, Access>(metaData);
            if (First<RangeMetaData, Signals.IRange>(metaData) is RangeAdapter range)
            {
                SetRange(range.Range);
            }
        }

        public override int BitLength => GetValue<BitLengthMetaData, int>();

        private static TValue First<TMetaData, TValue>(List<IMetaData> metaData) where TMetaData : IMetaData<TValue>
        {
            var entry = metaData.OfType<TMetaData>().FirstOrDefault();
            return entry == null ? default : entry.Value;
        }
    }
}
