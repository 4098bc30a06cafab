/*
 * Holds a settable switch for whether cyclic update is on.
 */
namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces
{
    public interface ICyclicUpdateConfiguration
    {
        bool CyclicUpdate { get; set; }
    }
}
