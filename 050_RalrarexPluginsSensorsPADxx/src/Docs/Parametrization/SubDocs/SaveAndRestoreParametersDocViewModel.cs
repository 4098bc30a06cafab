/*
 * Parametrization sub-document titled Save and Restore Parameters, placed under
 * ParametrizationTabbedDocViewModel with sorting index 4. It adds no device doc components of its
 * own.
 */
using Ralrarex.Common.Attributes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.PADxx.Docs.Parametrization.SubDocs
{
    [RalrarexItemKey(PADxxDocAwareIds.SaveAndRestoreParameters)]
    public sealed class SaveAndRestoreParametersDocViewModel : DeviceDocBaseViewModel<IPADxxDeviceModel>
    {
        public SaveAndRestoreParametersDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager) => DisplayName = DocTitles.SaveAndRestoreParameters;

        public override int SortingIndex => 4;

        public override bool IsAssociatedWithItem(IAssociableItem item) => item is ParametrizationTabbedDocViewModel;

        /// <summary>
        /// Left empty, so the document contributes no charts or controls of its own.
        /// </summary>
        protected override void InitializeDeviceDocComponents()
        {
        }
    }
}
