/*
 * Top-level Monitoring tab document for a Selrivan device, offered for any DevicePage item; the
 * switching-signal-channel monitoring tab attaches to this type.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Selrivan.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Selrivan.Docs.Monitoring;

public sealed class MonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<SelrivanDeviceModelBase>
{
    public MonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
        DisplayName = DocTitles.Monitoring;
    }
    
    /// <summary>
    /// Sort position 0, ahead of parametrization (1) and condition monitoring (3).
    /// </summary>
    public override int SortingIndex => 0;

    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        return item is DevicePage;
    }
}
