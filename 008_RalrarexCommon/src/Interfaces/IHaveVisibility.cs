/*
 * Exposes a read-only visibility flag.
 */
namespace Ralrarex.Common.Interfaces
{
    public interface IHaveVisibility
    {
        bool IsVisible { get; }
    }
}
