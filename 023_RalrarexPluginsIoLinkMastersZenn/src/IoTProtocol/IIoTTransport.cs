/*
 * Sends a serialized request string and returns the raw reply string for RequestHandler to parse.
 */
using Ralrarex.Common.Devices.IoLink;

namespace Ralrarex.Plugins.IoLinkMasters.Zennetra.IoTProtocol
{
    internal interface IIoTTransport
    {
        string ExecuteRequest(string request);
    }
}
