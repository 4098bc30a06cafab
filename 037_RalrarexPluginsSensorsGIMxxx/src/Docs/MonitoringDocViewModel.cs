/*
 * Document view model for the monitoring document, with sorting index 0 and flagged as the
 * monitoring view model. Through its group interface, each attached object has device access
 * restricted and each detached object has the restriction lifted.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.GIMxxx.Docs;

public class MonitoringDocViewModel : DocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>, IGroupAware
{
    public MonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
    {
    }

    public override int SortingIndex
    {
        get => 0;
    }

    public override string DisplayName
    {
        get => DocTitles.Monitoring;
    }

    /// <summary>
    /// A null instance is skipped, so attaching nothing is a no-op. Detach follows the same rule
    /// and passes false instead of true.
    /// </summary>
    public void Attach(IHaveDeviceAccessRestriction instance)
    {
        if(instance is not null)
        {
            instance.RestrictDeviceAccess(true);
        }
    }

    public void Detach(IHaveDeviceAccessRestriction instance)
    {
        if(instance is not null)
        {
            instance.RestrictDeviceAccess(false);
        }
    }

    public override bool IsMonitoringViewModel
    {
        get => true;
    }
}
