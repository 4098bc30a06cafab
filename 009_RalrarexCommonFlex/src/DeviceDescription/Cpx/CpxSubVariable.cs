/*
 * Defines a Cpx sub-variable with its own command id, filled by JSON through the parameterless
 * constructor; CpxRecordVariable sets its parent.
 */
using Ralrarex.Common.Flex.Utils;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using Newtonsoft.Json;

namespace Ralrarex.Common.Flex.DeviceDescription.Cpx
{
    public class CpxSubVariable : FlexVariableBase, ICpxSubVariable
    {
        [JsonConstructor]
        public CpxSubVariable()
        {
        }

        public IFlexVariable ParentVariable { get; set; }

        public string CommandId { get; set; }
    }
}
