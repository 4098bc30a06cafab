/*
 * Nested tabbed container for the per-channel parametrization docs; it belongs under a
 * ParametrizationTabbedDocViewModel and shows the Measurement title. It sets no SortingIndex, so
 * the base class value applies.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.AxMvp.Docs.Parametrization;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.AxMvp.Docs.Parametrization.SubDocs.MeasurementChannels
{
    public sealed class ChannelParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<AxMvpDeviceModelBase>
    {
        public ChannelParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager) 
            : base(deviceModelManager)
        {
            DisplayName = DocTitles.Measurement;
        }

        public override bool IsAssociatedWithItem(IAssociableItem item) => item is ParametrizationTabbedDocViewModel;
    }
}
