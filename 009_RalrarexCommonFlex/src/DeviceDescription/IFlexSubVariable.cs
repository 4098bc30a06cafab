/*
 * Gives a child variable a link back to its parent, kept out of JSON so serialization does not
 * loop.
 */
using Newtonsoft.Json;

namespace Ralrarex.Common.Flex.DeviceDescription
{
    public interface IFlexSubVariable : IFlexVariable
    {
        [JsonIgnore]
        IFlexVariable ParentVariable { get; set; }
    }
}
