/*
 * Quality doc in monitoring mode, set through IsMonitoringDoc in the constructor. While grouped it
 * restricts device access on each attached instance and lifts it on detach; null instances are
 * skipped.
 */
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.OTxxx.Docs.Monitoring.SubDocs;

public sealed class
    QualityMonitoringDocViewModel : QualityDocViewModelBase, IGroupAware<
        IHaveDeviceAccessRestriction>
{
    public QualityMonitoringDocViewModel(
        IDeviceModelManager deviceModelManager,
        IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory) =>
        IsMonitoringDoc = true;

    public void Attach(IHaveDeviceAccessRestriction instance)
        => instance?.RestrictDeviceAccess(true);

    public void Detach(IHaveDeviceAccessRestriction instance)
        => instance?.RestrictDeviceAccess(false);
}
