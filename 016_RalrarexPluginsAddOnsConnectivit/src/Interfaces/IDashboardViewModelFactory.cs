/*
 * Creates a dashboard view model over a source collection from optional layout data, using a
 * setter that assigns the data's identity.
 */
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Layout;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces
{
    public interface IDashboardViewModelFactory
    {
        IDashboardViewModel CreateViewModel(IDashboardDataIdentitySetter identitySetter, ITreeSourceCollection sourceCollection, DashboardData data = null);
    }
}
