/*
 * Parametrization variant of the relay-settings doc. Compared with the monitoring variant, it
 * neither sets IsMonitoring nor restricts device access. It attaches only under the
 * Parametrization tab and initialises the measurement-value chart keyed by
 * ChartKeys.MeasurementSettings.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.DFON.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.DFON.Docs.Parametrization.SubDocs
{
    public class RelaySettingsParametrizationDocViewModel : RelayDocViewModelBase
    {
        public RelaySettingsParametrizationDocViewModel(
            IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory,
            IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator)
        {
            DisplayName = DocTitles.RelaySettings;
        }

        public override int SortingIndex => 2;
        /// <summary>
        /// Returns true only for the Parametrization tab view model, never for a page or the
        /// Monitoring tab.
        /// </summary>
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is ParametrizationTabbedDocViewModel;
        }
        protected override void InitializeDeviceDocComponents()
        {
            InitializeMeasurementValueChart(ChartKeys.MeasurementSettings);
        }
    }
}
