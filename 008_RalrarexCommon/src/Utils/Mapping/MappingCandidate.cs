/*
 * Holds the rating Mapper computes for one candidate against one item. Every value is set once by
 * the constructor and only read afterwards. The two criterion arrays are the mapper's criteria,
 * split by whether this candidate fulfils them.
 */
namespace Ralrarex.Common.Utils.Mapping
{
    /// <summary>
    /// A candidate for an item with the criteria it fulfils and fails.
    /// </summary>
    public class MappingCandidate<T> : IMappingCandidate<T>
    {
        public MappingCandidate(T candidateItem, T originalItem, double matchPercentage, IMappingCriterion<T>[] fulfilledCriteria, IMappingCriterion<T>[] unfulfilledCriteria)
        {
            CandidateItem = candidateItem;
            OriginalItem = originalItem;
            MatchPercentage = matchPercentage;
            FulfilledCriteria = fulfilledCriteria;
            UnfulfilledCriteria = unfulfilledCriteria;
        }

        public T CandidateItem { get; }

        public T OriginalItem { get; }

        /// <summary>
        /// Mapper gives 0 here when the weights of all criteria sum to zero.
        /// </summary>
        public double MatchPercentage { get; }

        public IMappingCriterion<T>[] FulfilledCriteria { get; }

        public IMappingCriterion<T>[] UnfulfilledCriteria { get; }
    }
}
