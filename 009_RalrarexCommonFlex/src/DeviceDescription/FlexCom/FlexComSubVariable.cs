using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ralrarex.Common.Flex.DeviceDescription.FlexCom
{
    /// <summary>
    /// A bit field inside the register of a FlexCom composite variable.
    /// </summary>
    public class FlexComSubVariable : FlexVariableBase, IFlexSubVariable
    {
        [JsonIgnore]
        public IFlexVariable ParentVariable { get; set; }

        public int? BitOffset { get; set; }
    }
}
