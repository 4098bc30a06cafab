/*
 * Typed writable signal that adds a Write method for values of T.
 */
namespace Ralrarex.Common.Signals
{
    public interface IWritableSignal<T> : IWritableSignal
    {
        void Write(T value);
    }
}
