/*
 * Top-level tabbed Parametrization document on device pages. Its sorting index of 1 places it
 * between Monitoring at 0 and Diagnosis at 3. Parametrization sub-documents name this type in
 * IsAssociatedWithItem.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.SELTETOR.Docs.Parametrization; 

public class ParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<SELTETORDeviceModelBase> {
    public ParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager) {
        DisplayName = DocTitles.Parametrization;
    }


    public override int SortingIndex => 1;


    public override bool IsAssociatedWithItem(IAssociableItem item) =>
        item is Pages.DevicePage;
}
