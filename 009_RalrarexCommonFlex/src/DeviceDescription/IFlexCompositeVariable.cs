/*
 * Has the same shape as IFlexCombinedVariable; ConfigBusCompositeVariable implements it and adds
 * an index.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Ralrarex.Common.Flex.DeviceDescription
{
    public interface IFlexCompositeVariable : IFlexVariable
    {
        [JsonProperty(Order = int.MaxValue)]
        List<IFlexSubVariable> SubVariables { get; }
    }
}
