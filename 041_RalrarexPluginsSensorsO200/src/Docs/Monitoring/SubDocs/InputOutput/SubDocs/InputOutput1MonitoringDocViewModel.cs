using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.O200.Docs.Bases.InputOutput;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.O200.Docs.Monitoring.SubDocs.InputOutput.SubDocs;

/// <summary>
/// Page for the first input/output. With no second output it sits directly under the monitoring tab
/// as "Input/Output"; otherwise it sits under the input/output container as "Output 1".
/// </summary>
public sealed class InputOutput1MonitoringDocViewModel : InputOutput1DocViewModelBase, IDependOnItemAndModel,
    IGroupAware<IHaveDeviceAccessRestriction>
{
    public InputOutput1MonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
    {
        IsMonitoringDoc = true;
    }

    public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
    {
        // Only IO-Link sensors are considered, so other models never get this page.
        if (itemModel is not IIoLinkSensor ioLinkSensor)
            return false;

        switch (item)
        {
            // This method is called when the combined documents are collapsed again. In this case, both
            // documents will be associated again but associated documents will not be destroyed, 
            // only the associations are removed. Thus, we have to check for the condition "!HasDigitalOutput2()"
            // to prevent the displaying/showing the wrong display name, e.g. Output 1 instead of Input/Output 
            case MonitoringTabbedDocViewModel when GetDeviceModelFor(ioLinkSensor)?.HasDigitalOutput2() == false:
                // The title is set here as a side effect because an instance reused after
                // collapsing can still carry the "Output 1" title.
                DisplayName = DocTitles.InputOutput;
                return true;
            // No model check is needed here because the container itself only exists when a second
            // output is present.
            case InputOutputMonitoringTabbedDocViewModel:
                DisplayName = DocTitles.Output1;
                return true;
            default:
                // Any other parent is rejected, and so is the monitoring tab when the model is
                // missing or has a second output.
                return false;
        }
    }

    public void Attach(IHaveDeviceAccessRestriction instance)
    {
        instance?.RestrictDeviceAccess(true);
    }

    public void Detach(IHaveDeviceAccessRestriction instance)
    {
        instance?.RestrictDeviceAccess(false);
    }
}
