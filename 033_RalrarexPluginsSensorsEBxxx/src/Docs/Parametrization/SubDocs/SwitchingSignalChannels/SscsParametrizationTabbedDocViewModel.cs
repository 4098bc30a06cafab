/*
 * Tabbed sub-doc of the Parametrization doc, titled from DocTitles.SwitchingSignalChannels with
 * sort key 3, which places it before the input/output tab with key 4.
 */
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.PluginInterfaces;

namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.Parametrization.SubDocs.SwitchingSignalChannels
{
    public sealed class SscsParametrizationTabbedDocViewModel
        : TabbedDeviceDocViewModelBase<EBxxxDeviceModelBase>
    {
        public SscsParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
            DisplayName = DocTitles.SwitchingSignalChannels;
        }

        public override int SortingIndex => 3;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // Only a ParametrizationTabbedDocViewModel parent matches; null gives false.
            return item is ParametrizationTabbedDocViewModel;
        }
    }
}
