/*
 * Tree node of type T with a settable parent, a children collection and AddChild.
 */
namespace Ralrarex.Common.Interfaces
{
    public interface IComposeTreeStructure<T>
    {
        T Parent { get; set; }
        ICollection<T> Children { get; }
        void AddChild(T child);
    }
}
