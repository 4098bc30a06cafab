/*
 * Monitoring variant of the data-acquisition document: it reuses the shared base with the chart
 * factory and marks itself as a monitoring doc. As a group-aware doc, it restricts device access
 * on each group that attaches and lifts the restriction when that group detaches.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.Selrivan.Docs.Monitoring.SubDocs;

public sealed class DataAcquisitionMonitoringDocViewModel : DataAcquisitionDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
{
    public DataAcquisitionMonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
    {
        IsMonitoringDoc = true;
    }

    public void Attach(IHaveDeviceAccessRestriction instance)
    {
        // A null instance is skipped by the null-conditional call instead of throwing.
        instance?.RestrictDeviceAccess(true);
    }

    public void Detach(IHaveDeviceAccessRestriction instance)
    {
        instance?.RestrictDeviceAccess(false);
    }
}
