/*
 * Monitoring variant of the input/output document, which OutputSourceGroupViewModel targets
 * through its base type. It marks itself as a monitoring doc, restricts device access on any group
 * handed to Attach and lifts it in Detach. A null group does nothing.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Ralrarex.Plugins.Sensors.OM60.Docs.Bases;

namespace Ralrarex.Plugins.Sensors.OM60.Docs.Monitoring.SubDocs;

public sealed class InputOutputMonitoringDocViewModel : InputOutputDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
{
    public InputOutputMonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator)
        : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator)
    {
        // Assigned only once the base constructor has run.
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
