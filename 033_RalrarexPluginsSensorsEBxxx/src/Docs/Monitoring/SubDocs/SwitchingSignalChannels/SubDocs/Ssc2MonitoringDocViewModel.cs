/*
 * Monitoring variant of the Ssc2 doc, placed only under the switching-signal-channels tab. It sets
 * the base's monitoring flag and, as a group member, restricts device access while attached and
 * lifts the restriction on detach.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.Monitoring.SubDocs.SwitchingSignalChannels.SubDocs;

public sealed class Ssc2MonitoringDocViewModel : Ssc2DocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
{
    public Ssc2MonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
    {
        // Set in the constructor, before the base uses the flag.
        IsMonitoringDoc = true;
    }

    public void Attach(IHaveDeviceAccessRestriction instance)
    {
        // Null members are skipped. Detach lifts the restriction that Attach set, so the calls
        // must come in pairs.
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

    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        return item is SscsMonitoringTabbedDocViewModel;
    }
}
