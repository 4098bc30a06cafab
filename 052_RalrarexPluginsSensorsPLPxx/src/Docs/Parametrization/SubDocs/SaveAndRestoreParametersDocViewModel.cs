/*
 * Non-chart doc for saving and restoring parameters under the parametrization tab. It derives
 * directly from the device doc base typed to PLPxxDeviceModelBase rather than from
 * ChartDocViewModelBase.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.PLPxx.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.PLPxx.Docs.Parametrization.SubDocs
{
    public sealed class SaveAndRestoreParametersDocViewModel : DeviceDocBaseViewModel<PLPxxDeviceModelBase>
    {
        public SaveAndRestoreParametersDocViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
            DisplayName = DocTitles.SaveAndRestoreParameters;
        }

        /// <summary>
        /// Set to 40, the largest SortingIndex among the three parametrization sub-docs (0, 20,
        /// 40).
        /// </summary>
        public override int SortingIndex => 40;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is ParametrizationTabbedDocViewModel;
        }

        protected override void InitializeDeviceDocComponents()
        {
        }
    }
}
