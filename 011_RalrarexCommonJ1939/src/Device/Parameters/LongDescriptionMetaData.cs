/*
 * Metadata entry holding a long description string, exposed both through its own property and as
 * the generic Value.
 */
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.J1939.Device.Parameters
{
    public class LongDescriptionMetaData : IMetaData<string>
    {
        public LongDescriptionMetaData(string longDescription)
        {
            LongDescription = longDescription;
        }

        public string LongDescription { get; }

        public string Value => LongDescription;
    }
}
