using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Import.DataItem
{
    /// <summary>
    /// The access rights of a data item.
    /// </summary>
    public class AccessMetaData : IMetaData<Access>
    {
        public AccessMetaData(Access access)
        {
            Value = access;
        }

        public Access Value { get; }
    }
}
