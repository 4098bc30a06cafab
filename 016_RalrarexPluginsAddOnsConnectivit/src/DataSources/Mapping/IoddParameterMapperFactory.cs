/*
 * Returns a new IoddParameterMapper built from the given candidates on each call. This gives each
 * parameter pass in InactiveSourceTilesMapper its own mapper.
 */
using System.Collections.Generic;
using Ralrarex.Common.Utils.Mapping;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.Mapping
{
    public class IoddParameterMapperFactory : IIoddParameterMapperFactory
    {
        public IMapper<IParameterContentSource> Create(IEnumerable<IParameterContentSource> candidates)
        {
            return new IoddParameterMapper(candidates);
        }
    }
}
