/*
 * Read-only alive flag paired with an IsAliveChanged event.
 */
namespace Ralrarex.Common.Interfaces
{
    public interface IHaveIsAliveState
    {
        event EventHandler IsAliveChanged;
        bool IsAlive { get; }
    }
}
