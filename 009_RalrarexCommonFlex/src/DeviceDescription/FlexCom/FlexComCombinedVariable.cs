using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ralrarex.Common.Flex.DeviceDescription.FlexCom
{
    /// <summary>
    /// A FlexCom value spread over several addresses, one sub-variable each.
    /// </summary>
    public class FlexComCombinedVariable : FlexVariableBase, IFlexComCombinedVariable
    {
        [JsonConstructor]
        public FlexComCombinedVariable(List<IFlexVariable> subVariables)
        {
            SubVariables = subVariables ?? new List<IFlexVariable>();
        }

        [JsonProperty(Order = int.MaxValue)]
        public List<IFlexVariable> SubVariables { get; }
    }
}
