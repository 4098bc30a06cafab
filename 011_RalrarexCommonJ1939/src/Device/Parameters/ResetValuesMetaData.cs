/*
 * Metadata entry holding a reset-values string, exposed through its own property and as the
 * generic Value.
 */
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.J1939.Device.Parameters
{
    public class ResetValuesMetaData : IMetaData<string>
    {
        public ResetValuesMetaData(string resetValues)
        {
            ResetValues = resetValues;
        }

        public string ResetValues { get; }

        public string Value => ResetValues;
    }
}
