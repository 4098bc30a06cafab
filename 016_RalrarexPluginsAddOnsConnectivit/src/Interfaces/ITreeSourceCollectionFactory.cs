/*
 * Builds the tree of content sources for a given sensor.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces
{
    public interface ITreeSourceCollectionFactory
    {
        ITreeSourceCollection CreateTreeSourceCollection(ISensor sensor);
    }
}
