/*
 * Converts between two types in both directions through two overloaded Convert methods.
 */
namespace Ralrarex.Common.Signals
{
    public interface ITypeAdapter<TSource, TTarget>
    {
        TTarget Convert(TSource source);
        TSource Convert(TTarget target);
    }
}
