/*
 * Calibration document that shows the measurement-value chart under the CalibrationSettings chart
 * key. It attaches to a DevicePage and sorts at index 3.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Plugins.Sensors.Pxxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.Pxxx.Pages;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Docs;
namespace Ralrarex.Plugins.Sensors.Pxxx.Docs
{
    public class CalibrationDocViewModel : ChartDocViewModelBase
    {
        public CalibrationDocViewModel(IDeviceModelManager deviceModelManager,
                                       IChartAreaFactory chartAreaFactory,
                                       IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator)
        {
            DisplayName = DocTitles.Calibration;
        }

        /// <summary>
        /// Sort position among sibling documents, where lower values come first.
        /// </summary>
        public override int SortingIndex => 3;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // Only a DevicePage hosts this document.
            return item is DevicePage;
        }

        protected override void InitializeDeviceDocComponents()
        {
            // Uses the shared base chart setup with the calibration-specific key.
            InitializeMeasurementValueChart(ChartKeys.CalibrationSettings);
        }
    }
}
