/*
 * Abstract base for the local user interface document of O200 devices. It supplies the tab title
 * and sort position and decides which tabbed container shows it, but adds no chart components of
 * its own.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.O200.Docs.Monitoring;
using Ralrarex.Plugins.Sensors.O200.Docs.Parametrization;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.O200.Docs.Bases;

public abstract class LocalUserInterfaceDocViewModelBase : DeviceDocBaseViewModel<O200DeviceModelBase>
{
    /// <summary>
    /// Defaults to false, so unless a subclass sets it the document is associated with the
    /// parametrization tab rather than the monitoring tab.
    /// </summary>
    protected bool IsMonitoringDoc;

    protected LocalUserInterfaceDocViewModelBase(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
    {
    }

    public override string DisplayName => DocTitles.LocalUserInterface;

    public override int SortingIndex => 4;

    public override bool IsAssociatedWithItem(IAssociableItem item) => IsMonitoringDoc
        ? item is MonitoringTabbedDocViewModel
        : item is ParametrizationTabbedDocViewModel;

    protected override void InitializeDeviceDocComponents()
    {
    }
}
