/*
 * Monitoring variant of the measurement-value document. Setting IsMonitoringDoc makes the base
 * class place it under the monitoring tab. As a group-aware document it switches device access
 * restriction on when a group attaches and off when the group detaches.
 */
using Ralrarex.Common.Attributes;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.PADxx.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.PADxx.Docs.Monitoring.SubDocs
{
    [RalrarexItemKey(DocAwareIds.MeasurementValueMonitoringDoc)]
    public sealed class MeasurementValueMonitoringDocViewModel : MeasurementDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
    {
        public MeasurementValueMonitoringDocViewModel(IDeviceModelManager deviceModelManager,
            IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory) => IsMonitoringDoc = true;

        /// <summary>
        /// A null instance is skipped by the null-conditional call, so attaching nothing does not
        /// throw.
        /// </summary>
        public void Attach(IHaveDeviceAccessRestriction instance) => instance?.RestrictDeviceAccess(true);

        public void Detach(IHaveDeviceAccessRestriction instance) => instance?.RestrictDeviceAccess(false);
    }
}
