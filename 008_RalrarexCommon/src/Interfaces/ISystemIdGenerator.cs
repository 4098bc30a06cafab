/*
 * Produces a system identifier as a string.
 */
namespace Ralrarex.Common.Interfaces
{
    public interface ISystemIdGenerator
    {
        string GetSystemId();
    }
}
