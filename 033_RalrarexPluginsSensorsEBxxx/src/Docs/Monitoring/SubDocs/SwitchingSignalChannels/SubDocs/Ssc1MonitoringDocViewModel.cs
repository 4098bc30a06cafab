/*
 * Monitoring variant of the Ssc1 doc, placed under the switching-signal-channels tab. It sets the
 * monitoring flag, stops the position chart from auto-scaling by default, and restricts device
 * access of group members while attached.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.Monitoring.SubDocs.SwitchingSignalChannels.SubDocs;

public sealed class Ssc1MonitoringDocViewModel : Ssc1DocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
{
    public Ssc1MonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
    {
        // Set in the constructor, before the base uses the flag.
        IsMonitoringDoc = true;
    }

    /// <summary>
    /// Overrides the base default so the position chart does not start auto-scaled; among the three
    /// Ssc monitoring docs, only this one overrides it.
    /// </summary>
    protected override bool PositionChartAutoScaleAsDefault => false;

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
