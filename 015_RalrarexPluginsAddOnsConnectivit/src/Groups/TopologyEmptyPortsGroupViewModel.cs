/*
 * Adds a topology group with a show-empty-ports switch. The flag is persisted in
 * ConnectivityConfiguration, and each change publishes a TopologyShowEmptyPortsUpdateEvent. The
 * constructor loads the stored flag and publishes the event once, so the topology reflects the
 * stored setting from the start.
 */
using Ralrarex.Common.Configuration;
using Ralrarex.Common.IoLink.Configuration;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.AddOns.Connectivity.Configuration;
using Ralrarex.Plugins.AddOns.Connectivity.Events;
using Ralrarex.Plugins.AddOns.Connectivity.ItemSelector;
using Caliburn.Micro;
using MoreLinq;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups
{
    public sealed class TopologyEmptyPortsGroupViewModel :  GroupContentViewModelBase
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IConfigurationService _configurationService;

        private bool _showEmptyPorts;
        public TopologyEmptyPortsGroupViewModel(IEventAggregator  eventAggregator,IConfigurationService configurationService)
        {
            _eventAggregator = eventAggregator;
            _configurationService = configurationService;
            var config = _configurationService.GetConfig<ConnectivityConfiguration>();
            // The field is set directly rather than through ShowEmptyPorts, so loading the flag
            // does not write the configuration back.
            _showEmptyPorts = config.ShowEmptyMasterPortsFlag;
            UpdateTopology();
            // The layout group uses index 0.
            SortingIndex = 1;
        }

        public override string DisplayName => "Empty ports";
        public bool ShowEmptyPorts
        {
            get => _showEmptyPorts;
            set
            {
                // The configuration is rewritten and the event published only when Set reports
                // that the value actually changed.
                if (Set(ref _showEmptyPorts, value))
                {
                    var config = _configurationService.GetConfig<ConnectivityConfiguration>()!;
                    config.ShowEmptyMasterPortsFlag = _showEmptyPorts;
                    _configurationService.SetConfig(config);
                    UpdateTopology();
                }
            }
        }

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The group appears for the connected devices item, whatever the document.
            return item is ConnectedDevicesItem;
        }

        private void UpdateTopology()
        {
            // The event carries no value; the returned task is not awaited.
            _eventAggregator.PublishOnCurrentThreadAsync(new TopologyShowEmptyPortsUpdateEvent());
        }
    }
}
