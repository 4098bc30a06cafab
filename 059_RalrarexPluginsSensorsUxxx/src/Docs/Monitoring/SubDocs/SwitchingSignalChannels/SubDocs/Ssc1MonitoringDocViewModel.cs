/*
 * Monitoring variant of the switching signal channel 1 document. The constructor sets
 * IsMonitoringDoc after the base constructor has run. Group attach and detach switch device access
 * restriction on and off for the given instance.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.Uxxx.Docs.Monitoring.SubDocs.SwitchingSignalChannels.SubDocs;

public sealed class Ssc1MonitoringDocViewModel
    : Ssc1DocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
{
    public Ssc1MonitoringDocViewModel(
        IDeviceModelManager deviceModelManager,
        IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory) => IsMonitoringDoc = true;

    /// <summary>
    /// In this class only Detach lifts the restriction, so each Attach needs a matching Detach.
    /// </summary>
    public void Attach(IHaveDeviceAccessRestriction? instance) => instance?.RestrictDeviceAccess(true);

    public void Detach(IHaveDeviceAccessRestriction? instance) => instance?.RestrictDeviceAccess(false);
}
