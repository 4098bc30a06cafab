/*
 * Monitoring view of the measurement settings. It sits inside the monitoring tab at index 1 and
 * shows the shared measurement-value chart under the MeasurementSettings key. Groups that support
 * access restriction are locked while attached, which keeps the view read-only.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Pxxx.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.Pxxx.Docs.Monitoring.SubDocs
{
    public class SettingsMonitoringDocViewModel : ChartDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
    {
        public SettingsMonitoringDocViewModel(IDeviceModelManager deviceModelManager,
                                              IChartAreaFactory chartAreaFactory,
                                              IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator)
        {
            DisplayName = DocTitles.Settings;
            // Sets the public flag defined in ChartDocViewModelBase.
            IsMonitoring = true;
        }

        public override int SortingIndex => 1;

        public void Attach(IHaveDeviceAccessRestriction instance)
        {
            // Locks device access for the attached group, and Detach passes false to unlock it. A
            // null instance is ignored.
            instance?.RestrictDeviceAccess(true);
        }

        public void Detach(IHaveDeviceAccessRestriction instance)
        {
            instance?.RestrictDeviceAccess(false);
        }

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // The parent is the monitoring tab document, not a page.
            return item is MonitoringTabbedDocViewModel;
        }

        protected override void InitializeDeviceDocComponents()
        {
            // Uses the same key as the parametrization settings document.
            InitializeMeasurementValueChart(ChartKeys.MeasurementSettings);
        }
    }
}
