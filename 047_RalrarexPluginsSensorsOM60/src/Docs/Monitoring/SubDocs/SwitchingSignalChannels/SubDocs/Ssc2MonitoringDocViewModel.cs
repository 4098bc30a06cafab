/*
 * Monitoring variant of the second switching-signal-channel document, built the same way as the
 * SSC 1 one. It flags itself as a monitoring doc, restricts device access on the group passed to
 * Attach and releases it in Detach. An Attach without a matching Detach leaves the restriction in
 * place.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Ralrarex.Plugins.Sensors.OM60.Docs.Bases.SwitchingSignalChannels;

namespace Ralrarex.Plugins.Sensors.OM60.Docs.Monitoring.SubDocs.SwitchingSignalChannels.SubDocs;

public sealed class Ssc2MonitoringDocViewModel : Ssc2DocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
{
    public Ssc2MonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator)
        : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator)
    {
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
