/*
 * Contract for an item carrying a settable associated condition.
 */
namespace Ralrarex.Common.Utils
{
    public interface IHaveAssociatedCondition
    {
        IAssociatedCondition AssociatedCondition { get; set; }
    }
}
