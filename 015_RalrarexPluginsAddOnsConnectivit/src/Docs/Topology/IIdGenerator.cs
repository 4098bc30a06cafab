/*
 * Source of integer identifiers, handed out one per Next call.
 */
namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology
{
    public interface IIdGenerator
    {
        int Next();
    }
}
