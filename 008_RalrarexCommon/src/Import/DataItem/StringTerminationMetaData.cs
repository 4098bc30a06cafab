using Ralrarex.Common.Utils;
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Import.DataItem
{
    /// <summary>
    /// How a text item is ended or filled up on its device.
    /// </summary>
    public class StringTerminationMetaData : IMetaData<StringTermination>
    {
        public StringTerminationMetaData(StringTermination value)
        {
            Value = value;
        }

        public StringTermination Value { get; }
    }
}
