using System.Collections.Generic;

namespace Ralrarex.Common.Flex.Devices
{
    /// <summary>
    /// Where a variable lies on its device: one address path per part (a single part for a plain
    /// variable, e.g. [[3]]; a function code with sub code gives [[8, 1]]). Empty for sub-variables.
    /// </summary>
    public class VariableAddressInfo
    {
        public VariableAddressInfo()
        {
        }

        public VariableAddressInfo(FlexProtocolType flexProtocolType, List<object[]> items)
        {
            FlexProtocolType = flexProtocolType;
            Items = items;
        }

        public FlexProtocolType FlexProtocolType { get; }
        public List<object[]> Items { get; }
    }
}
