/*
 * Exposes a read-only short display name string.
 */
namespace Ralrarex.Common.Interfaces
{
    public interface IHaveShortDisplayName
    {
        string ShortDisplayName { get; }
    }
}
