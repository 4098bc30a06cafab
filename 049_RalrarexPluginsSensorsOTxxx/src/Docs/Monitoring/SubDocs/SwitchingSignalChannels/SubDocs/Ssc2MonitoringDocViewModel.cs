/*
 * Monitoring variant of the channel 2 doc, with IsMonitoringDoc set in the constructor. Device
 * access is restricted on attach and released on detach; null instances are ignored.
 */
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.OTxxx.Docs.Monitoring.SubDocs.SwitchingSignalChannels.SubDocs;

public sealed class
    Ssc2MonitoringDocViewModel : Ssc2DocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
{
    public Ssc2MonitoringDocViewModel(
        IDeviceModelManager deviceModelManager,
        IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory) =>
        IsMonitoringDoc = true;

    /// <summary>
    /// The Detach call below passes false to undo this restriction.
    /// </summary>
    public void Attach(IHaveDeviceAccessRestriction instance)
        => instance?.RestrictDeviceAccess(true);

    public void Detach(IHaveDeviceAccessRestriction instance)
        => instance?.RestrictDeviceAccess(false);
}
