/*
 * Chart document marked as the monitoring view, with sorting index 0 and the Monitoring title;
 * attaching it to a group member restricts that member's device access, and detaching lifts the
 * restriction.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.AxMulti.Docs
{
    public class MonitoringDocViewModel : ChartDocBaseViewModel, IGroupAware<IHaveDeviceAccessRestriction>
    {
        public MonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
        {
        }

        protected override bool IsMonitoringDoc => true;

        public override int SortingIndex => 0;

        public override string DisplayName => DocTitles.Monitoring;

        public void Attach(IHaveDeviceAccessRestriction instance)
        {
            // A null instance is skipped by the null-conditional call.
            instance?.RestrictDeviceAccess(true);
        }

        public void Detach(IHaveDeviceAccessRestriction instance)
        {
            // Passes false, reversing what Attach set.
            instance?.RestrictDeviceAccess(false);
        }
    }
}
