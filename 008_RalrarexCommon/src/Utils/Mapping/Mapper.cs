using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Common.Utils.Mapping
{
    /// <summary>
    /// Rates each candidate against an item by the criteria it fulfils: its match percentage is the
    /// weight of the fulfilled criteria in the weight of all, and the best candidate matches most.
    /// </summary>
    public class Mapper<T> : IMapper<T>
    {
        private readonly IMappingCriterion<T>[] _criteria;
        private readonly T[] _candidates;

        public Mapper(IEnumerable<IMappingCriterion<T>> criteria, IEnumerable<T> candidates)
        {
            _criteria = criteria.ToArray();
            _candidates = candidates.ToArray();
        }

        public IMappingResult<T> Map(T originalItem)
        {
            var totalWeight = _criteria.Sum(c => c.Weight);
            var candidates = _candidates
                .Select(candidate =>
                {
                    var fulfilled = _criteria.Where(c => c.IsFulfilled(originalItem, candidate)).ToArray();
                    var percentage = totalWeight == 0 ? 0 : 100.0 * fulfilled.Sum(c => c.Weight) / totalWeight;
                    return new MappingCandidate<T>(candidate, originalItem, percentage, fulfilled, _criteria.Except(fulfilled).ToArray());
                })
                .OrderByDescending(c => c.MatchPercentage)
                .ToArray<IMappingCandidate<T>>();
            return new MappingResult<T>(originalItem, candidates);
        }
    }
}
