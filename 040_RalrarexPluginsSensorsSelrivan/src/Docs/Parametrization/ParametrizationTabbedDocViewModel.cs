/*
 * Top-level Parametrization tab document for a Selrivan device, offered for any DevicePage item;
 * several parametrization sub-documents attach to this type.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Selrivan.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Selrivan.Docs.Parametrization;

public sealed class ParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<SelrivanDeviceModelBase>
{
    public ParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
        DisplayName = DocTitles.Parametrization;
    }

    /// <summary>
    /// Sort position 1, between monitoring (0) and condition monitoring (3).
    /// </summary>
    public override int SortingIndex => 1;

    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        return item is DevicePage;
    }
}
