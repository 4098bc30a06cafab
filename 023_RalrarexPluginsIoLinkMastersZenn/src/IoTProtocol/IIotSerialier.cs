/*
 * Turns a Request into a string and parses a reply string into any requested type.
 */
namespace Ralrarex.Plugins.IoLinkMasters.Zennetra.IoTProtocol
{
    internal interface IIotSerialier
    {
        string Serialize(Request request);
        T Deserialize<T>(string s);
    }
}
