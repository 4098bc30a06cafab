namespace Ralrarex.Common.Utils.Mapping
{
    /// <summary>
    /// One possible match for OriginalItem, scored by the criteria it meets.
    /// </summary>
    public interface IMappingCandidate<out T>
    {
        /// <summary>
        /// The item proposed as the match for OriginalItem.
        /// </summary>
        T CandidateItem { get; }
        
        /// <summary>
        /// The item to find a mapping candidate for.
        /// </summary>
        T OriginalItem { get; }

        /// <summary>
        /// Percentage of fulfilled criteria
        /// </summary>
        double MatchPercentage { get; }

        /// <summary>
        /// Fulfilled criteria
        /// </summary>
        IMappingCriterion<T>[] FulfilledCriteria { get; }

        /// <summary>
        /// Unfulfilled criteria
        /// </summary>
        IMappingCriterion<T>[] UnfulfilledCriteria { get; }
    }
}
