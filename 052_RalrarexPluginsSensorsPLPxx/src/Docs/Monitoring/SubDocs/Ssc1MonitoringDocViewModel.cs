/*
 * Monitoring-tab variant of the Ssc1 doc view model: it reports itself as monitoring and, as a
 * group-aware member, sets device access restriction on for the instance handed to Attach and
 * clears it for the one handed to Detach.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.PLPxx.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.PLPxx.Docs.Monitoring.SubDocs;

public class Ssc1MonitoringDocViewModel : Ssc1DocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
{
    #region c-tor

    public Ssc1MonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory)
    {
    }

    #endregion

    protected override bool IsMonitoring => true;

    /// <summary>
    /// A null instance is ignored. Each Attach needs a matching Detach to lift the restriction
    /// again.
    /// </summary>
    public void Attach(IHaveDeviceAccessRestriction instance)
    {
        instance?.RestrictDeviceAccess(true);
    }

    public void Detach(IHaveDeviceAccessRestriction instance)
    {
        instance?.RestrictDeviceAccess(false);
    }

    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        // Matches only MonitoringTabbedDocViewModel items, including subclasses. Null and every
        // other item give false.
        return item is MonitoringTabbedDocViewModel;
    }
}
