using System.Threading.Tasks;
using Ralrarex.Backend.Contracts;
using Ralrarex.Common.Services;

namespace Ralrarex.Ui.Services;

/// <summary>
/// The internet is reachable when the backend (or a fallback address) answers a ping.
/// </summary>
public class NetworkStateService : INetworkStateService
{
    private readonly IPingClient _pingClient;

    public NetworkStateService(IPingClient pingClient)
    {
        _pingClient = pingClient;
    }

    public Task<bool> GetIsConnectedToInternet()
    {
        return _pingClient.Ping();
    }
}
