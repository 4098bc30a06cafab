/*
 * Asynchronously reports whether the machine is connected to the internet.
 */
using System.Threading.Tasks;

namespace Ralrarex.Common.Services
{
    public interface INetworkStateService
    {
        Task<bool> GetIsConnectedToInternet();
    }
}
