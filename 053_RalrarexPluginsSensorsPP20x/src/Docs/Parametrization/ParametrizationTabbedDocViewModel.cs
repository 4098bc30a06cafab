/*
 * Defines the parametrization tab container for PP20x devices, ordered after monitoring by sorting
 * index 1 and attached to any DevicePage. Sub-pages in the parametrization folder attach
 * themselves by testing for this type.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.PP20x.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common.PluginInterfaces;

namespace Ralrarex.Plugins.Sensors.PP20x.Docs.Parametrization;

public sealed class ParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<PP20xDeviceModelBase>
{
    public ParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
    {
        DisplayName = DocTitles.Parametrization;
    }
    public override int SortingIndex => 1;
    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        return item is DevicePage;
    }
}
