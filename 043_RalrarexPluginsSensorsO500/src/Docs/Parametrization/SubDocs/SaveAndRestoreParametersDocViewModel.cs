/*
 * Defines the save-and-restore parameters document as a sub-document of the parametrization tab
 * document. Its sorting index is 10, above the 1 used by the switching signal channels tab under
 * the same parent.
 */
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.O500.Docs.Parametrization.SubDocs
{
    public sealed class SaveAndRestoreParametersDocViewModel : DeviceDocBaseViewModel<O500DeviceModelBase>
    {
        public SaveAndRestoreParametersDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
            DisplayName = DocTitles.SaveAndRestoreParameters;
        }

        public override int SortingIndex => 10;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is ParametrizationTabbedDocViewModel;
        }

        /// <summary>
        /// No components are added here, so the document contributes no elements of its own.
        /// </summary>
        protected override void InitializeDeviceDocComponents()
        {
        }
    }
}
