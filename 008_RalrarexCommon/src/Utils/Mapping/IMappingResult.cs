namespace Ralrarex.Common.Utils.Mapping
{
    /// <summary>
    /// Holds every candidate found for one original item.
    /// </summary>
    public interface IMappingResult<out T>
    {
        /// <summary>
        /// The item that was passed to the mapper.
        /// </summary>
        T OriginalItem { get; }

        /// <summary>
        /// An array of mapping candidates with at least one match based on the configured 
        /// criteria.
        /// </summary>
        IMappingCandidate<T>[] Candidates { get; }


        #region Helper props:
        /// <summary>
        /// MappingCandidate with highest MatchPercentage score or null.
        /// </summary>
        IMappingCandidate<T> BestCandidate { get; }
        #endregion 
    }
}
