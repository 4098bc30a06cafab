/*
 * Exposes a Disposed event so listeners can learn of disposal.
 */
namespace Ralrarex.Common.Interfaces
{
    public interface INotifyDisposed
    {
        event EventHandler Disposed;
    }
}
