/*
 * Contract for supplying the backend's URI as a string, synchronously.
 */
namespace Ralrarex.Backend.Contracts
{
    public interface IBackendResolver
    {
        string GetBackendUri();
    }
}
