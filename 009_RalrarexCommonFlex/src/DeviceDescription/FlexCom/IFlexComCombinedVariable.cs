/*
 * Describes a FlexCom variable made of others; unlike IFlexCombinedVariable, its children are
 * plain IFlexVariable.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ralrarex.Common.Flex.DeviceDescription.FlexCom
{
    public interface IFlexComCombinedVariable : IFlexVariable
    {
        [JsonProperty(Order = int.MaxValue)]
        List<IFlexVariable> SubVariables { get; }
    }
}
