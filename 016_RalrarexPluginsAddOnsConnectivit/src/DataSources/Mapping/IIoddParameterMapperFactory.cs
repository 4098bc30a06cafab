/*
 * Builds a mapper that chooses among the given parameter content sources as mapping candidates.
 */
using Ralrarex.Common.Utils.Mapping;
using System.Collections.Generic;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.Mapping
{
    public interface IIoddParameterMapperFactory
    {
        IMapper<IParameterContentSource> Create(IEnumerable<IParameterContentSource> candidates);
    }
}
