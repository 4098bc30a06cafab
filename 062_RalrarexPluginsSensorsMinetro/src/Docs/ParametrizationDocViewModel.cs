/*
 * Parametrization doc on the shared chart base: IsMonitoringDoc is false so the sliders stay
 * editable, it sorts with index 1 after the monitoring doc, and it associates only with device
 * pages.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Minetro.Docs
{
    public sealed class ParametrizationDocViewModel : ChartDocViewModelBase
    {
        public ParametrizationDocViewModel(
            IDeviceModelManager deviceModelManager,
            IChartAreaFactory chartAreaFactory
        )
            : base(
                deviceModelManager,
                chartAreaFactory
            )
        {
            DisplayName = DocTitles.Parametrization;
            IsMonitoringDoc = false;
        }

        public override int SortingIndex => 1;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is Pages.DevicePage;
        }
    }
}
