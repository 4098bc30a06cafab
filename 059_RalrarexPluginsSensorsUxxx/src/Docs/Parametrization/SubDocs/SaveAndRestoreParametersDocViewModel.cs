/*
 * Declares the save-and-restore parameters sub-document for a Uxxx device model. It sits inside
 * the parametrization tabbed document at sorting index 4 and takes its title from DocTitles.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Uxxx.Docs.Parametrization.SubDocs
{
    public sealed class SaveAndRestoreParametersDocViewModel : DeviceDocBaseViewModel<UxxxDeviceModelBase>
    {
        public SaveAndRestoreParametersDocViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
            DisplayName = DocTitles.SaveAndRestoreParameters;
        }

        public override int SortingIndex => 4;

        /// <summary>
        /// Only the parametrization tab container matches. Every other item returns false,
        /// including sibling sub-documents and device pages.
        /// </summary>
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is ParametrizationTabbedDocViewModel;
        }

        protected override void InitializeDeviceDocComponents()
        {
            
        }
    }
}
