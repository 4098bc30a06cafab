/*
 * Monitoring variant of the data-acquisition document. The constructor sets IsMonitoringDoc after
 * the base constructor has run. As a group-aware member, it turns device access restriction on for
 * the instance it is attached to and off again on detach.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.Uxxx.Docs.Monitoring.SubDocs;

public sealed class DataAcquisitionMonitoringDocViewModel
    : DataAcquisitionDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
{
    public DataAcquisitionMonitoringDocViewModel(
        IDeviceModelManager deviceModelManager,
        IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory) => IsMonitoringDoc = true;

    /// <summary>
    /// A null instance is skipped on both attach and detach.
    /// </summary>
    public void Attach(IHaveDeviceAccessRestriction? instance) => instance?.RestrictDeviceAccess(true);

    public void Detach(IHaveDeviceAccessRestriction? instance) => instance?.RestrictDeviceAccess(false);
}
