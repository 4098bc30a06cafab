/*
 * Defines the Parametrization tab document for CleverLevel devices; its sorting index 1 puts it
 * after Monitoring, and it attaches only to DevicePage items, the same test the Monitoring tab
 * uses.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.CleverLevel.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Docs.Parametrization;

public sealed class ParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<CleverLevelDeviceModelBase>
{
    public ParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
        DisplayName = DocTitles.Parametrization;
    }
    
    public override int SortingIndex => 1;
    
    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        return item is DevicePage;
    }
}
