/*
 * Monitoring variant of the switch 1 document, flagged through IsMonitoringDoc in the constructor.
 * While a group that implements IHaveDeviceAccessRestriction is attached, its device access is
 * restricted. Detaching lifts the restriction, and null instances are ignored.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Attributes;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Ralrarex.Plugins.Sensors.PADxx.Docs.Bases;

namespace Ralrarex.Plugins.Sensors.PADxx.Docs.Monitoring.SubDocs.Switches.SubDocs
{
    [RalrarexItemKey(DocAwareIds.Switch1MonitoringDoc)]
    public sealed class Switch1MonitoringDocViewModel : Switch1DocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
    {
        public Switch1MonitoringDocViewModel(IDeviceModelManager deviceModelManager,
           IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory) => IsMonitoringDoc = true;

        public void Attach(IHaveDeviceAccessRestriction instance) => instance?.RestrictDeviceAccess(true);

        public void Detach(IHaveDeviceAccessRestriction instance) => instance?.RestrictDeviceAccess(false);
    }
}
