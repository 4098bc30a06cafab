/*
 * Supplies integer correlation identifiers, and Request exposes a static slot for one provider.
 */
namespace Ralrarex.Plugins.IoLinkMasters.Zennetra.IoTProtocol
{
    public interface ICorrelationIdProvider
    {
        int Next();
    }
}
