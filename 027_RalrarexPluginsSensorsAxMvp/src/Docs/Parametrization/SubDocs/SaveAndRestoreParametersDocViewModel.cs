/*
 * Parametrization sub-document with the save-and-restore title. It attaches to a
 * ParametrizationTabbedDocViewModel and sorts at index 40, after the channel docs at 1 to 4. Its
 * InitializeDeviceDocComponents adds nothing, so the doc holds no components of its own.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.AxMvp.Docs.Parametrization;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.AxMvp.Docs.Parametrization.SubDocs
{
    public sealed class SaveAndRestoreParametersDocViewModel : DeviceDocBaseViewModel<AxMvpDeviceModelBase>
    {
        public SaveAndRestoreParametersDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
            DisplayName = DocTitles.SaveAndRestoreParameters;
        }

        public override int SortingIndex { get; } = 40;

        public override bool IsAssociatedWithItem(IAssociableItem item) => item is ParametrizationTabbedDocViewModel;

        protected override void InitializeDeviceDocComponents()
        {
        }
    }
}
