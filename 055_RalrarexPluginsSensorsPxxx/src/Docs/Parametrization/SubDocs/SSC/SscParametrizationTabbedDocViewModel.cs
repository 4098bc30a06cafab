/*
 * Nested tab for the switching-signal-channel parametrization documents inside the parametrization
 * tab, at index 2.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Docs.Attributes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.Pxxx.Docs.Parametrization.SubDocs.SSC
{
    [DocumentPane(ContentArea.NestedTabbedDocPane)]
    public sealed class SscParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<PxxxDeviceModelBase>
    {
        public SscParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
            DisplayName = DocTitles.SwitchingSignalChannels;
        }

        public override int SortingIndex => 2;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // The parent is the parametrization tab document, not a page.
            return item is ParametrizationTabbedDocViewModel;
        }
    }
}
