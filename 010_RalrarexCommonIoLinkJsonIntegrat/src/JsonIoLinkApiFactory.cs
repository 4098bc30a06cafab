using Ralrarex.Common.IoLink.JsonIntegration.NSwagGenerated;

namespace Ralrarex.Common.IoLink.JsonIntegration;

/// <summary>
/// Builds the HTTP client of the IO-Link JSON integration for one master.
/// </summary>
public class JsonIoLinkApiFactory : IJsonIoLinkApiFactory
{
    public IJsonIoLinkApi Create(string ipAddress, int port, int timeOutInSec)
    {
        return new JsonIoLinkApi(ipAddress, port, timeOutInSec);
    }
}
