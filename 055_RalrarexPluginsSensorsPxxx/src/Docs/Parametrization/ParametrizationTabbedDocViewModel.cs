/*
 * Top-level tabbed pane that groups the parametrization sub-documents. It sits on a DevicePage at
 * index 1, after the monitoring tab.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Pxxx.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Docs.Attributes;

namespace Ralrarex.Plugins.Sensors.Pxxx.Docs.Parametrization
{
    [DocumentPane(ContentArea.TabbedDocPane)]
    public sealed class ParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<PxxxDeviceModelBase>
    {
        public ParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
            DisplayName = DocTitles.Parametrization;
        }

        public override int SortingIndex => 1;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // The settings, display, SSC and save/restore parametrization documents choose this
            // tab as their parent.
            return item is DevicePage;
        }
    }
}
