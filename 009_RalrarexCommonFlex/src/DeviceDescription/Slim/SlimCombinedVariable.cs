/*
 * Holds the sub-variables that make up a Slim combined value and points each one's ParentVariable
 * back at this object; a null list becomes empty.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ralrarex.Common.Flex.DeviceDescription.Slim
{
    /// <summary>
    /// A Slim value spread over several addresses, one sub-variable each.
    /// </summary>
    public class SlimCombinedVariable : FlexVariableBase, IFlexCombinedVariable
    {
        [JsonConstructor]
        public SlimCombinedVariable(List<IFlexSubVariable> subVariables)
        {
            SubVariables = subVariables ?? new List<IFlexSubVariable>();
            // ParentVariable is ignored in JSON, so it is restored here on every load.
            SubVariables.ForEach(subVariable => subVariable.ParentVariable = this);
        }

        [JsonProperty(Order = int.MaxValue)]
        public List<IFlexSubVariable> SubVariables { get; }
    }
}
