/*
 * Save-and-restore document under the parametrization tabbed document, with sorting index 4. Its
 * component initialization adds nothing, so it contributes only its title and placement.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.SELTETOR.Docs.Parametrization.SubDocs;

public sealed class SaveAndRestoreParametersDocViewModel : DeviceDocBaseViewModel<SELTETORDeviceModelBase> {
    public SaveAndRestoreParametersDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager) {
        DisplayName = DocTitles.SaveAndRestoreParameters;
    }


    public override int SortingIndex => 4;


    public override bool IsAssociatedWithItem(IAssociableItem item) =>
        item is ParametrizationTabbedDocViewModel;


    /// <summary>
    /// Intentionally empty: no components are added to this document.
    /// </summary>
    protected override void InitializeDeviceDocComponents() {
    }
}
