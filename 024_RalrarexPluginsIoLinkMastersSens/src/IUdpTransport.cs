/*
 * Lets Protocol send and receive through any transport that implements these operations.
 */
namespace Ralrarex.Plugins.IoLinkMasters.SensControl;

public interface IUdpTransport
{
    byte[] ExecuteRequest(byte[] request, int timeoutMs);

    void SendHeartbeat();

    byte[] GetProcessData();

    byte[] GetEvents();
}
