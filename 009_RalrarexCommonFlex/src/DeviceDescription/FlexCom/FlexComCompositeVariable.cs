using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ralrarex.Common.Flex.DeviceDescription.FlexCom
{
    /// <summary>
    /// A FlexCom register read as one value and shown as its bit fields.
    /// </summary>
    public class FlexComCompositeVariable : FlexVariableBase, IFlexCompositeVariable
    {
        [JsonConstructor]
        public FlexComCompositeVariable(List<IFlexSubVariable> subVariables)
        {
            SubVariables = subVariables ?? new List<IFlexSubVariable>();
            // ParentVariable is not serialized, so it is set again on every load.
            SubVariables.ForEach(subVariable => subVariable.ParentVariable = this);
        }

        public int AddressSpace { get; set; }
        public int Address { get; set; }

        [JsonProperty(Order = int.MaxValue)]
        public List<IFlexSubVariable> SubVariables { get; }
    }
}
