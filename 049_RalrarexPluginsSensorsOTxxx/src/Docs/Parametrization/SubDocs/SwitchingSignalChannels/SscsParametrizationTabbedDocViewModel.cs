/*
 * Switching signal channels tab under Parametrization, shown for every device with sort index 1,
 * unlike the Input/Output tab beside it.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.OTxxx.Docs.Parametrization.SubDocs.SwitchingSignalChannels;

public sealed class
    SscsParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<OTxxxDeviceModelBase>
{
    public SscsParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager) => DisplayName = DocTitles.SwitchingSignalChannels;

    public override int SortingIndex => 1;

    public override bool IsAssociatedWithItem(IAssociableItem item)
        => item is ParametrizationTabbedDocViewModel;
}
