using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Import.DataItem
{
    /// <summary>
    /// The display name of a data item.
    /// </summary>
    public class NameMetaData : IMetaData<string>
    {
        public NameMetaData(string name)
        {
            Value = name;
        }

        public string Value { get; }
    }
}
