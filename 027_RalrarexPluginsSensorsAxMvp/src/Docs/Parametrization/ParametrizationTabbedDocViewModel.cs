/*
 * Top-level tabbed container for parametrization documents, shown for a DevicePage under the
 * Parametrization title. It sorts at index 1, after the monitoring tab at 0, and the channel and
 * save/restore docs attach to it by type.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.AxMvp.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.AxMvp.Docs.Parametrization
{
    public sealed class ParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<AxMvpDeviceModelBase>
    {
        public ParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
            DisplayName = DocTitles.Parametrization;
        }

        public override int SortingIndex { get; } = 1;

        public override bool IsAssociatedWithItem(IAssociableItem item) => item is DevicePage;
    }
}
