/*
 * Monitoring variant of the data acquisition document, flagged with IsMonitoringDoc. Its title,
 * sorting index and association rule come unchanged from the base class. Groups implementing
 * IHaveDeviceAccessRestriction get device access restricted on attach and released on detach.
 */
using Ralrarex.Plugins.Sensors.SELTETOR.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.SELTETOR.Docs.Monitoring.SubDocs;

public sealed class DataAcquisitionMonitoringDocViewModel : DataAcquisitionDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction> {
    public DataAcquisitionMonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) :
        base(deviceModelManager, chartAreaFactory) {
        IsMonitoringDoc = true;
    }


    /// <summary>
    /// The null-conditional call skips a null instance; Detach mirrors this with false.
    /// </summary>
    public void Attach(IHaveDeviceAccessRestriction instance) {
        instance?.RestrictDeviceAccess(true);
    }

    public void Detach(IHaveDeviceAccessRestriction instance) {
        instance?.RestrictDeviceAccess(false);
    }
}
