namespace Ralrarex.Common.Utils.Mapping
{
    /// <summary>
    /// Declared covariant in T, yet IsFulfilled takes plain objects, so implementations cast the
    /// inputs themselves.
    /// </summary>
    public interface IMappingCriterion<out T>
    {
        /// <summary>
        /// Display name of the criterion.
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// Add points to the score of a candidate.
        /// Mazimum effiency what can be reached using <code>IMappingCandidate.MatchPercentage</code> is 
        /// Sum of <code>IMappingCriterion.Weight</code>.
        /// </summary>
        int Weight { get; }

        /// <summary>
        /// Test if <code>obj1</code> and <code>obj2</code> fullfill match criterions.
        /// </summary>
        bool IsFulfilled(object obj1, object obj2);
    }
}
