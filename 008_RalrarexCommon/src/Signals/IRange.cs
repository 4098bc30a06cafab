/*
 * Range contract whose Min and Max bounds are untyped objects.
 */
namespace Ralrarex.Common.Signals
{
    public interface IRange
    {
        object Min { get; }
        object Max { get; }
    }
}
