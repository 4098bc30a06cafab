/*
 * Defines the switching signal channels tab container for parametrization. It associates with
 * ParametrizationTabbedDocViewModel rather than with a page, and its sorting index 1 is lower than
 * the save-and-restore document's 10 under that parent.
 */
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.O500.Docs.Parametrization.SubDocs.SwitchingSignalChannels
{
    public sealed class SscsParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<O500DeviceModelBase>
    {
        public SscsParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
            DisplayName = DocTitles.SwitchingSignalChannels;
        }

        public override int SortingIndex => 1;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is ParametrizationTabbedDocViewModel;
        }
    }
}
