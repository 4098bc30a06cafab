/*
 * Data-acquisition doc in monitoring mode, flagged by setting IsMonitoringDoc in the constructor.
 * While grouped, it restricts device access on each attached instance and lifts the restriction on
 * detach.
 */
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.OTxxx.Docs.Monitoring.SubDocs;

public sealed class
    DataAcquisitionMonitoringDocViewModel : DataAcquisitionDocViewModelBase, IGroupAware<
        IHaveDeviceAccessRestriction>
{
    public DataAcquisitionMonitoringDocViewModel(
        IDeviceModelManager deviceModelManager,
        IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory) =>
        IsMonitoringDoc = true;

    /// <summary>
    /// A null instance is skipped by the null-conditional call, so nothing is restricted.
    /// </summary>
    public void Attach(IHaveDeviceAccessRestriction instance)
        => instance?.RestrictDeviceAccess(true);

    public void Detach(IHaveDeviceAccessRestriction instance)
        => instance?.RestrictDeviceAccess(false);
}
