/*
 * Parametrization view of the measurement settings. It sits in the parametrization tab at index 1
 * and shows the shared measurement-value chart under the MeasurementSettings key. Unlike the
 * monitoring counterpart, it does not restrict device access.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Pxxx.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Pxxx.Docs.Parametrization.SubDocs
{
    public class SettingsParametrizationDocViewModel : ChartDocViewModelBase
    {
        public SettingsParametrizationDocViewModel(IDeviceModelManager deviceModelManager,
                                                   IChartAreaFactory chartAreaFactory,
                                                   IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator)
        {
            DisplayName = DocTitles.Settings;
        }

        public override int SortingIndex => 1;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // The parent is the parametrization tab document, not a page.
            return item is ParametrizationTabbedDocViewModel;
        }

        protected override void InitializeDeviceDocComponents()
        {
            // Same key as SettingsMonitoringDocViewModel, so both documents configure their chart
            // the same way.
            InitializeMeasurementValueChart(ChartKeys.MeasurementSettings);
        }
    }
}
