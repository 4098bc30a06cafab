/*
 * Save-and-restore sub-doc of the Parametrization doc with sort key 10; unlike its tabbed siblings
 * it derives from DeviceDocBaseViewModel, and its InitializeDeviceDocComponents override adds no
 * components.
 */
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.PluginInterfaces;

namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.Parametrization.SubDocs
{
    public sealed class SaveAndRestoreParametersDocViewModel
        : DeviceDocBaseViewModel<EBxxxDeviceModelBase>
    {
        public SaveAndRestoreParametersDocViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
            DisplayName = DocTitles.SaveAndRestoreParameters;
        }

        public override int SortingIndex => 10;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is ParametrizationTabbedDocViewModel;
        }

        protected override void InitializeDeviceDocComponents()
        {
        }
    }
}
