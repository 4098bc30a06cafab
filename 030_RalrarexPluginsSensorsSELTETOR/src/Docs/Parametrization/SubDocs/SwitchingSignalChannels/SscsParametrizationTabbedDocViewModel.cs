/*
 * Switching signal channels tab nested inside the parametrization tabbed document, with sorting
 * index 2. It mirrors the monitoring counterpart but hangs under the parametrization tab.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.SELTETOR.Docs.Parametrization.SubDocs.SwitchingSignalChannels;

public class SscsParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<SELTETORDeviceModelBase> {
    public SscsParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager) {
        DisplayName = DocTitles.SwitchingSignalChannels;
    }


    public override int SortingIndex => 2;


    public override bool IsAssociatedWithItem(IAssociableItem item) =>
        item is ParametrizationTabbedDocViewModel;
}
