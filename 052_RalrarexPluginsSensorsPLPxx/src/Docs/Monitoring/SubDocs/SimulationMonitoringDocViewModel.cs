/*
 * Monitoring-tab variant of the simulation doc view model: it reports itself as monitoring, takes
 * the simulation title, and, as a group-aware member, turns device access restriction on for an
 * instance given to Attach and off for one given to Detach.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.PLPxx.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.PLPxx.Docs.Monitoring.SubDocs;

public class SimulationMonitoringDocViewModel : SimulationDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
{
    #region c-tor

    public SimulationMonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory)
    {
    }

    #endregion

    public override string DisplayName => DocTitles.Simulation;

    protected override bool IsMonitoring => true;

    /// <summary>
    /// Attach passes true and Detach passes false, so the calls should be paired per instance or
    /// the restriction stays on. A null instance is skipped by the null-conditional call.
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
        // True only when the item is a MonitoringTabbedDocViewModel or a subclass of it; null and
        // any other item give false.
        return item is MonitoringTabbedDocViewModel;
    }
}
