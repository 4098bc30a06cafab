/*
 * Sends a Request and returns the reply parsed as the caller's chosen type T.
 */
namespace Ralrarex.Plugins.IoLinkMasters.Zennetra.IoTProtocol
{
    public interface IRequestHandler
    {
        T Handle<T>(Request request);
    }
}
