/*
 * Builds a mapper that chooses among the given signal content sources as mapping candidates.
 */
using Ralrarex.Common.Utils.Mapping;
using System.Collections.Generic;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.Mapping
{
    public interface ISignalMapperFactory
    {
        IMapper<ISignalContentSource> Create(IEnumerable<ISignalContentSource> candidates);
    }
}
