/*
 * Output 2 monitoring document, built on the second input/output doc base and flagged as a
 * monitoring doc. It appears only inside the input/output monitoring tab, which itself exists only
 * for devices with a second digital output. It toggles device access restriction on group attach
 * and detach.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases.InputOutput;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.Uxxx.Docs.Monitoring.SubDocs.InputOutput.SubDocs;

public sealed class InputOutput2MonitoringDocViewModel
    : InputOutputDoc2ViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
{
    public InputOutput2MonitoringDocViewModel(
        IDeviceModelManager deviceModelManager,
        IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory) => IsMonitoringDoc = true;

    public void Attach(IHaveDeviceAccessRestriction? instance) => instance?.RestrictDeviceAccess(true);
    public void Detach(IHaveDeviceAccessRestriction? instance) => instance?.RestrictDeviceAccess(false);


    /// <summary>
    /// There is no model check here, because the parent tab's own condition already limits which
    /// devices reach this document.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem item) => item is InputOutputMonitoringTabbedDocViewModel;
}
