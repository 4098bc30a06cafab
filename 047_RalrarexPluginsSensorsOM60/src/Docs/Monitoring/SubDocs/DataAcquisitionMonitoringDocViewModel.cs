/*
 * Monitoring variant of the data-acquisition document. It flags itself as a monitoring doc and,
 * through IGroupAware, turns device access restriction on for a group passed to Attach and off in
 * Detach. A null instance is ignored, and the restriction lasts until Detach runs.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Ralrarex.Plugins.Sensors.OM60.Docs.Bases;

namespace Ralrarex.Plugins.Sensors.OM60.Docs.Monitoring.SubDocs;

public sealed class DataAcquisitionMonitoringDocViewModel : DataAcquisitionDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
{
    public DataAcquisitionMonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator)
        : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator)
    {
        // Set after the base constructor finishes, so base construction still sees false.
        IsMonitoringDoc = true;
    }

    public void Attach(IHaveDeviceAccessRestriction? instance)
    {
        instance?.RestrictDeviceAccess(true);
    }

    public void Detach(IHaveDeviceAccessRestriction? instance)
    {
        instance?.RestrictDeviceAccess(false);
    }
}
