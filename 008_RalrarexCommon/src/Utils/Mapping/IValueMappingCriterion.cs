namespace Ralrarex.Common.Utils.Mapping
{
    /// <summary>
    /// Fulfilled if obj1 == obj2
    /// </summary>
    public interface IValueMappingCriterion<out T> : IMappingCriterion<T>
    {
        /// <summary>
        /// Extracts the value that is compared for equality between the two objects.
        /// </summary>
        object GetValue(object obj);
    }
}
