/*
 * Top-level parametrization tab: a tabbed document attached to every DevicePage with sorting index
 * 1. SaveAndRestoreParametersDocViewModel and SscsParametrizationTabbedDocViewModel nest under it
 * by testing for this exact type.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Plugins.Sensors.OM60.Pages;

namespace Ralrarex.Plugins.Sensors.OM60.Docs.Parametrization;

public sealed class ParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<OM60DeviceModelBase>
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
