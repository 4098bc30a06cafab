/*
 * Offers the Ssc1DocViewModelBase view as a monitoring sub-document placed only under
 * SscsMonitoringTabbedDocViewModel. Because its own check looks only at the parent type, it
 * appears exactly when that Switches tab does, that is, for sensors with more than one switch. The
 * base class supplies display and charting; this class adds the monitoring flag and group-aware
 * access restriction.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.HOGxxx.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Configuration;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Docs.Monitoring.SubDocs.SwitchingSignalChannels.SubDocs {
    public sealed class Ssc1MonitoringDocViewModel :
        Ssc1DocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction> {
        public Ssc1MonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator, IChartConfigurationManager chartConfigManager)
            : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator, chartConfigManager) {
            IsMonitoringDoc = true;
        }

        /// <summary>
        /// A null instance is ignored; otherwise device access stays restricted from this call
        /// until the matching Detach clears it.
        /// </summary>
        public void Attach(IHaveDeviceAccessRestriction instance) {
            if (instance != null) {
                instance.RestrictDeviceAccess(true);
            }
        }

        public void Detach(IHaveDeviceAccessRestriction instance) {
            if (instance != null) {
                instance.RestrictDeviceAccess(false);
            }
        }

        public override bool IsAssociatedWithItem(IAssociableItem item) {
            return (item is SscsMonitoringTabbedDocViewModel);
        }
    }
}
