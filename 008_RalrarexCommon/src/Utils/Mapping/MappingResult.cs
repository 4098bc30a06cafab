/*
 * Wraps the ranked candidates that Mapper returns for one item.
 */
using System.Linq;

namespace Ralrarex.Common.Utils.Mapping
{
    /// <summary>
    /// The candidates for an item, best first.
    /// </summary>
    public class MappingResult<T> : IMappingResult<T>
    {
        public MappingResult(T originalItem, IMappingCandidate<T>[] candidates)
        {
            OriginalItem = originalItem;
            Candidates = candidates;
        }

        public T OriginalItem { get; }

        public IMappingCandidate<T>[] Candidates { get; }

        /// <summary>
        /// Relies on Candidates being sorted by falling match percentage, as Mapper orders them;
        /// null when there are no candidates.
        /// </summary>
        public IMappingCandidate<T> BestCandidate => Candidates.FirstOrDefault();
    }
}
