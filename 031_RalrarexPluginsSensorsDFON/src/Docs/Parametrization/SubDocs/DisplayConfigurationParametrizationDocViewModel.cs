/*
 * Parametrization variant of the display-configuration doc. Unlike the monitoring variant, it
 * leaves IsMonitoring unset, takes no part in device access restriction, and attaches only under
 * the Parametrization tab. It shows the measurement-value chart keyed by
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
    public class DisplayConfigurationParametrizationDocViewModel : DisplayDocViewModelBase
    {
        public DisplayConfigurationParametrizationDocViewModel(
            IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory,
            IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator)
        {
            this.DisplayName = DocTitles.DisplayConfiguration;
        }

        /// <summary>
        /// Same sort key as the monitoring display doc; the relay doc follows with 2.
        /// </summary>
        public override int SortingIndex => 1;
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
