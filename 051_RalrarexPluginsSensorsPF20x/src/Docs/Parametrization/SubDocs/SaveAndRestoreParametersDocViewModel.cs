/*
 * Document for saving and restoring parameters, placed under the Parametrization tab at
 * SortingIndex 4, after the Output sub-document at index 2. It is sealed and adds no components of
 * its own.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.PF20x.Docs.Parametrization.SubDocs
{
    public sealed class SaveAndRestoreParametersDocViewModel : DeviceDocBaseViewModel<IPF20xDeviceModel>
    {
        public SaveAndRestoreParametersDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
            DisplayName = DocTitles.SaveAndRestoreParameters;
        }

        public override int SortingIndex => 4;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is ParametrizationTabbedDocViewModel;
        }

        /// <summary>
        /// Left empty, so the document shows only what DeviceDocBaseViewModel provides.
        /// </summary>
        protected override void InitializeDeviceDocComponents()
        {
        }
    }
}
