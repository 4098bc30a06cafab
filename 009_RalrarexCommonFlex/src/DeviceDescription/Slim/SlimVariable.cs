using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ralrarex.Common.Flex.DeviceDescription.Slim
{
    /// <summary>
    /// A Slim value at one address of a memory area.
    /// </summary>
    public class SlimVariable : FlexVariableBase, IFlexVariable
    {
        public int Address { get; set; }
        public MemoryArea MemoryArea { get; set; }
    }
}
