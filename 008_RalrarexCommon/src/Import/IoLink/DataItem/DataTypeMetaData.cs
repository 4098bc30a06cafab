using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Import.IoLink.DataItem
{
    /// <summary>
    /// The data type of a data item.
    /// </summary>
    public class DataTypeMetaData : IMetaData<DataType>
    {
        public DataTypeMetaData(DataType value)
        {
            Value = value;
        }

        public DataType Value { get; }
    }
}
