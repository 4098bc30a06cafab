/*
 * Defines the Switching Signal Channels tab under Parametrization. It shares its title with the
 * monitoring counterpart but is parented by a different tab.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.OE40.Docs.Parametrization.SubDocs
{
    public sealed class SscsParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<OE40DeviceModelBase>
    {
        public SscsParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
            DisplayName = DocTitles.SwitchingSignalChannels;
        }

        /// <summary>
        /// Two orders it before save-and-restore (4) within the Parametrization tab.
        /// </summary>
        public override int SortingIndex => 2;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is ParametrizationTabbedDocViewModel;
        }
    }
}
