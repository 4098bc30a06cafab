/*
 * Numbers three protocol message kinds (request, transaction and event) as integer codes.
 */
namespace Ralrarex.Plugins.IoLinkMasters.Zennetra.IoTProtocol
{
    public enum CodeId : int
    {
        Request = 10,

        Transaction = 11,

        Event = 80
    }
}
