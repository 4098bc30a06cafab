/*
 * Creates a disposable API client from an address, port and timeout in seconds.
 */
namespace Ralrarex.Common.IoLink.JsonIntegration;

public interface IJsonIoLinkApiFactory
{
    IJsonIoLinkApi Create(string ipAddress, int port, int timeOutInSec);
}
