/*
 * Monitoring variant of the second switching signal channel document, flagged with
 * IsMonitoringDoc. Title, ordering and association come from the base class. While a group
 * implementing IHaveDeviceAccessRestriction is attached, device access is restricted, and
 * detaching passes false to release it.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Ralrarex.Plugins.Sensors.SELTETOR.Docs.Bases.SwitchingSignalChannels;

namespace Ralrarex.Plugins.Sensors.SELTETOR.Docs.Monitoring.SubDocs.SwitchingSignalChannels.SubDocs; 

public sealed class Ssc2MonitoringDocViewModel : Ssc2DocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction> {
    public Ssc2MonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) :
        base(deviceModelManager, chartAreaFactory) {
        IsMonitoringDoc = true;
    }


    /// <summary>
    /// A null instance is skipped through the null-conditional call.
    /// </summary>
    public void Attach(IHaveDeviceAccessRestriction instance) {
        instance?.RestrictDeviceAccess(true);
    }

    public void Detach(IHaveDeviceAccessRestriction instance) {
        instance?.RestrictDeviceAccess(false);
    }
}
