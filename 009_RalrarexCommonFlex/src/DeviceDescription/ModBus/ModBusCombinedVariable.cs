using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ralrarex.Common.Flex.DeviceDescription.ModBus
{
    /// <summary>
    /// A ModBus value spread over several registers (e.g. a text of two characters a register).
    /// </summary>
    public class ModBusCombinedVariable : FlexVariableBase, IFlexVariable
    {
        [JsonConstructor]
        public ModBusCombinedVariable(List<IModBusVariable> subVariables)
        {
            SubVariables = subVariables ?? new List<IModBusVariable>();
        }

        [JsonProperty(Order = int.MaxValue)]
        public List<IModBusVariable> SubVariables { get; }
    }
}
