/*
 * Monitoring variant of the relay-settings doc, built on RelayDocViewModelBase like the
 * parametrization variant but with IsMonitoring set. It attaches only under the Monitoring tab.
 * Through the group-aware members, it restricts device access on every attached member and
 * releases it on detach. It initialises a single measurement-value chart keyed by
 * ChartKeys.MeasurementSettings.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.DFON.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.DFON.Docs.Monitoring.SubDocs
{
    public class RelaySettingsMonitoringDocViewModel : RelayDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>, IGroupAware
    {
        public RelaySettingsMonitoringDocViewModel(
            IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory,
            IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator)
        {
            this.DisplayName = DocTitles.RelaySettings;
            IsMonitoring = true;
        }

        public override int SortingIndex => 2;
        /// <summary>
        /// Null instances are ignored by the null-conditional call; Detach undoes this by passing
        /// false.
        /// </summary>
        public void Attach(IHaveDeviceAccessRestriction instance)
        {
            instance?.RestrictDeviceAccess(true);
        }

        public void Detach(IHaveDeviceAccessRestriction instance)
        {
            instance?.RestrictDeviceAccess(false);
        }


        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is MonitoringTabbedDocViewModel;
        }

        protected override void InitializeDeviceDocComponents()
        {
            InitializeMeasurementValueChart(ChartKeys.MeasurementSettings);
        }
    }
}
