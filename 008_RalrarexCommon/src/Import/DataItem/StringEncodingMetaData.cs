using System.Text;
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Import.DataItem
{
    /// <summary>
    /// The encoding of a text item.
    /// </summary>
    public class StringEncodingMetaData : IMetaData<Encoding>
    {
        public StringEncodingMetaData(Encoding value)
        {
            Value = value;
        }

        public Encoding Value { get; }
    }
}
