/*
 * Describes a variable made of sub-variables, serialized after all its other properties.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Ralrarex.Common.Flex.DeviceDescription
{
    public interface IFlexCombinedVariable : IFlexVariable
    {
        [JsonProperty(Order = int.MaxValue)]
        List<IFlexSubVariable> SubVariables { get; }
    }
}
