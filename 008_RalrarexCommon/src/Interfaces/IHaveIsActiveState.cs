/*
 * Read-only active flag paired with an IsActiveChanged event.
 */
namespace Ralrarex.Common.Interfaces
{
    public interface IHaveIsActiveState
    {
        event EventHandler IsActiveChanged;
        bool IsActive { get; }
    }
}
