/*
 * Monitoring variant of the first switching-signal-channel document. It reuses the channel base
 * with the chart factory and flags itself as a monitoring doc.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.Selrivan.Docs.Monitoring.SubDocs.SwitchingSignalChannels.SubDocs;

public sealed class Ssc1MonitoringDocViewModel : Ssc1DocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
{
    public Ssc1MonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
    {
        IsMonitoringDoc = true;
    }
    
    public void Attach(IHaveDeviceAccessRestriction instance)
    {
        // Restriction is turned on when a group attaches and off again in Detach; a null instance
        // is ignored in both cases.
        instance?.RestrictDeviceAccess(true);
    }

    public void Detach(IHaveDeviceAccessRestriction instance)
    {
        instance?.RestrictDeviceAccess(false);
    }
}
