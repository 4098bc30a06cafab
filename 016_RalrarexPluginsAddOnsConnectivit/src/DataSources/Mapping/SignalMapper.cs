/*
 * Matches signal sources by name, bit length, subindex and value type, each compared for equality,
 * through the shared Mapper base.
 */
using Ralrarex.Common.Utils.Mapping;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Utils;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.Mapping
{
    public class SignalMapper : Mapper<ISignalContentSource>
    {
        private static readonly IEnumerable<IMappingCriterion<ISignalContentSource>> Criteria = new[]
        {
            new ValueEqualityMappingCriterion<ISignalContentSource>("Name", x => x.Name, 16),
            new ValueEqualityMappingCriterion<ISignalContentSource>("Bit Length", x => x.GetBitlength(), 2),
            new ValueEqualityMappingCriterion<ISignalContentSource>("SubIndex", x => x.GetSubIndex(), 2),
            new ValueEqualityMappingCriterion<ISignalContentSource>("Value Type", x => x.GetValueTypeDisplayName(), 8)
        };

        public SignalMapper(IEnumerable<ISignalContentSource> candidates)
            : base(Criteria, candidates.Where(x => x.IsActive))
        {
        }
    }
}
