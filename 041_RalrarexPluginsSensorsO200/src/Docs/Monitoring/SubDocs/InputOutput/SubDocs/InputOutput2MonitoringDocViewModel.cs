/*
 * Monitoring view of the second input/output, flagged as a monitoring document. It shows only
 * inside the input/output monitoring tab. While attached to a group member that supports access
 * restriction, it restricts device access, and it lifts that restriction on detach.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.O200.Docs.Bases.InputOutput;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.O200.Docs.Monitoring.SubDocs.InputOutput.SubDocs;

public sealed class InputOutput2MonitoringDocViewModel : InputOutput2DocViewModelBase, 
    IGroupAware<IHaveDeviceAccessRestriction>
{
    public InputOutput2MonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
    {
        IsMonitoringDoc = true;
    }

    public void Attach(IHaveDeviceAccessRestriction instance)
    {
        instance?.RestrictDeviceAccess(true);
    }

    public void Detach(IHaveDeviceAccessRestriction instance)
    {
        instance?.RestrictDeviceAccess(false);
    }

    /// <summary>
    /// Only the input/output tab can host this document, so it appears only when that tab exists,
    /// that is, for devices with a second digital output.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        return item is InputOutputMonitoringTabbedDocViewModel;
    }
}
