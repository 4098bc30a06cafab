/*
 * Turns the encoder doc into a monitoring view placed under the monitoring tab. As a group member,
 * it restricts device access while attached and lifts the restriction on detach.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Bases;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.Monitoring.SubDocs;

public sealed class EncoderMonitoringDocViewModel : EncoderDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
{
    public EncoderMonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartFactory) : base(deviceModelManager, chartFactory)
    {
        // Set in the constructor, so the flag is already in place before the base class uses it
        // later.
        IsMonitoringDoc = true;
    }

    public void Attach(IHaveDeviceAccessRestriction instance)
    {
        // Null members are skipped. Detach reverses Attach, so every attach must be paired with a
        // detach to lift the restriction.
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
        return item is MonitoringTabbedDocViewModel;
    }
}
