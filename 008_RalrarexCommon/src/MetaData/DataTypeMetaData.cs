using Ralrarex.Common.Import.DataItem;

namespace Ralrarex.Common.MetaData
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
