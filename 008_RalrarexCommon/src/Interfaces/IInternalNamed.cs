/*
 * Exposes an internal name string that can be read and set.
 */
namespace Ralrarex.Common.Interfaces
{
    public interface IInternalNamed
    {
        string InternalName { get; set; }
    }
}
