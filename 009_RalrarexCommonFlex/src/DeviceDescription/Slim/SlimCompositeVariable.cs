using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ralrarex.Common.Flex.DeviceDescription.Slim
{
    /// <summary>
    /// A Slim byte read as one value and shown as its bit fields.
    /// </summary>
    public class SlimCompositeVariable : FlexVariableBase, IFlexCompositeVariable
    {
        [JsonConstructor]
        public SlimCompositeVariable(List<IFlexSubVariable> subVariables)
        {
            SubVariables = subVariables ?? new List<IFlexSubVariable>();
            // ParentVariable is not serialized, so it is set again on every load.
            SubVariables.ForEach(subVariable => subVariable.ParentVariable = this);
        }

        public int Address { get; set; }
        public MemoryArea MemoryArea { get; set; }

        [JsonProperty(Order = int.MaxValue)]
        public List<IFlexSubVariable> SubVariables { get; }
    }
}
