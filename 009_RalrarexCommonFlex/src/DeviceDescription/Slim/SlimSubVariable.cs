using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ralrarex.Common.Flex.DeviceDescription.Slim
{
    /// <summary>
    /// A bit field of a Slim composite, or one byte of a Slim combined variable.
    /// </summary>
    public class SlimSubVariable : FlexVariableBase, IFlexSubVariable
    {
        [JsonIgnore]
        public IFlexVariable ParentVariable { get; set; }

        public int? Address { get; set; }
        public MemoryArea MemoryArea { get; set; }
        public int? BitOffset { get; set; }
    }
}
