/*
 * Creates a new SignalMapper over the given candidates on each call.
 */
using Ralrarex.Common.Utils.Mapping;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.Mapping
{
    public class SignalMapperFactory : ISignalMapperFactory
    {
        public IMapper<ISignalContentSource> Create(IEnumerable<ISignalContentSource> candidates)
        {
            return new SignalMapper(candidates);
        }
    }
}
