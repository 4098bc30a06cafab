/*
 * Gives a read-only view of where a FlexCom variable lives and which instructions reach it. Both
 * instruction properties are marked to stay out of JSON when Unspecified, their zero value.
 */
using Ralrarex.Common.Flex.Devices.FlexCom.Instructions;
using Ralrarex.Common.Utils;
using Newtonsoft.Json;

namespace Ralrarex.Common.Flex.DeviceDescription.FlexCom
{
    public interface IFlexComAddressVariable : IFlexVariable
    {
        int AddressSpace { get; }
        int Address { get; }
        int? BitOffset { get; }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        ReadInstructions ReadInstructionType { get; }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        WriteInstructions WriteInstructionType { get; }
    }
}
