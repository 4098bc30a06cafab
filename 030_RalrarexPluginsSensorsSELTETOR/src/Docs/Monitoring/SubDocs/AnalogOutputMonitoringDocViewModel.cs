/*
 * Monitoring variant of the analog output document, titled Input/Output and shown inside the
 * monitoring tabbed document. It marks itself as a monitoring document. While a group implementing
 * IHaveDeviceAccessRestriction is attached, that group's device access is restricted, and the
 * restriction is lifted on detach.
 */
using Ralrarex.Plugins.Sensors.SELTETOR.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.SELTETOR.Docs.Monitoring.SubDocs; 

public sealed class AnalogOutputMonitoringDocViewModel : AnalogOutputDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction> {
    public AnalogOutputMonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) :
        base(deviceModelManager, chartAreaFactory) {
        IsMonitoringDoc = true;
        DisplayName = DocTitles.InputOutput;
    }


    public override int SortingIndex => 3;

    /// <summary>
    /// A null instance is skipped through the null-conditional call, so attaching nothing has no
    /// effect.
    /// </summary>
    public void Attach(IHaveDeviceAccessRestriction instance) {
        instance?.RestrictDeviceAccess(true);
    }

    public void Detach(IHaveDeviceAccessRestriction instance) {
        instance?.RestrictDeviceAccess(false);
    }


    /// <summary>
    /// Matches only the monitoring tabbed document, not the parametrization one.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem item) =>
        item is MonitoringTabbedDocViewModel;
}
