/*
 * Predicate over T: Evaluate returns true or false for one value.
 */
namespace Ralrarex.Common.Interfaces
{
    public interface IFilter<T>
    {
        bool Evaluate(T value);
    }
}
