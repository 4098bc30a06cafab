using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Import.DataItem
{
    /// <summary>
    /// The description text of a data item.
    /// </summary>
    public class DescriptionMetaData : IMetaData<string>
    {
        public DescriptionMetaData(string description)
        {
            Value = description;
        }

        public string Value { get; }
    }
}
