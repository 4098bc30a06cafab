/*
 * Offers the ElectricalInterfaceDocViewModelBase view as a monitoring sub-document placed under
 * MonitoringTabbedDocViewModel, passing the chart, help-tip and chart configuration services
 * straight to the base. As a group-aware member, it turns device access restriction on when
 * attached and off again when detached.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Plugins.Sensors.HOGxxx.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Configuration;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Docs.Monitoring.SubDocs {
    public sealed class ElectricalInterfaceMonitoringDocViewModel :
        ElectricalInterfaceDocViewModelBase,
        IGroupAware<IHaveDeviceAccessRestriction> {
        public ElectricalInterfaceMonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartFactory, IHelpTipServiceAllocator helpTipServiceAllocator, IChartConfigurationManager chartConfigManager)
            : base(deviceModelManager, chartFactory, helpTipServiceAllocator, chartConfigManager) {
            // Marks this instance as a monitoring view for whatever in the base type reads
            // IsMonitoringDoc.
            IsMonitoringDoc = true;
        }

        /// <summary>
        /// Attach and Detach work as a pair: a null instance is ignored, Attach sets the
        /// restriction to true, and Detach sets it back to false.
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
            return (item is MonitoringTabbedDocViewModel);
        }
    }
}
