/*
 * Monitoring view of output B, built on the shared output doc base. It supplies the Output2
 * function and mode parameters, sets the monitoring flag, and restricts device access of group
 * members while attached, lifting the restriction on detach. It is placed only under the
 * input/output monitoring tab.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.EBxxx.Parameter;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.Monitoring.SubDocs.InputOutput.SubDocs;

public sealed class OutputBMonitoringDocViewModel : OutputDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
{
    public OutputBMonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
    {
        // Set in the constructor, before the base uses the flag.
        _isMonitoringDoc = true;
    }

    public override string DisplayName => DocTitles.OutputB;

    /// <summary>
    /// Returns null while no device model is set, instead of throwing; the mode parameter below
    /// behaves the same way.
    /// </summary>
    protected override IOutputFunctionParameter OutputFunctionParameter => DeviceModel?.GetParameter<IOutput2FunctionParameter>();

    protected override IOutputModeParameter OutputModeParameter => DeviceModel?.GetParameter<IOutput2ModeParameter>();

    public void Attach(IHaveDeviceAccessRestriction instance)
    {
        // Null members are skipped; Detach reverses this.
        if (instance != null)
        {
            instance.RestrictDeviceAccess(true);
        }
    }

    public void Detach(IHaveDeviceAccessRestriction instance)
    {
        if (instance != null)
        {
            instance.RestrictDeviceAccess(false);
        }
    }

    /// <summary>
    /// Only the parent type is checked here; no device-model addition is tested.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem item) => item is OutputABMonitoringTabbedDocViewModel;
}
