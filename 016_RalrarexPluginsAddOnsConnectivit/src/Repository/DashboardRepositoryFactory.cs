/*
 * Creates one dashboard repository per device, handing every repository the same view model
 * factory received at construction, so all of them build their dashboard view models the same way.
 */
using System.Collections.Generic;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Layout;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Repository
{
    public class DashboardRepositoryFactory : IDashboardRepositoryFactory
    {
        private readonly IDashboardViewModelFactory _viewModelFactory;

        public DashboardRepositoryFactory(IDashboardViewModelFactory viewModelFactory)
        {
            _viewModelFactory = viewModelFactory;
        }

        public IDashboardRepository CreateRepository(
            DeviceIdInfo deviceIdInfo,
            ITreeSourceCollection contentSource,
            DashboardConfiguration config,
            IEnumerable<DashboardData> defaultDashboards)
        {
            // The repository throws ArgumentNullException for a null config or contentSource. A
            // config with an empty Uid gets a new Uid and starts with one dashboard made from the
            // default template.
            return new DashboardRepository(deviceIdInfo, contentSource, config, defaultDashboards, _viewModelFactory);
        }
    }
}
