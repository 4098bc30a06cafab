/*
 * Contract for a reachability check; the timeout defaults to 0 when the caller omits it.
 */
using System.Threading.Tasks;

namespace Ralrarex.Backend.Contracts
{
    public interface IPingClient
    {
        Task<bool> Ping(int timeout = 0);
    }
}
