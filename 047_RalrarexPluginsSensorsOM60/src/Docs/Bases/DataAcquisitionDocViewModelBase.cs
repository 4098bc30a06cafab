using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Range;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Lines;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Plugins.Sensors.OM60.Docs.Monitoring;
using Ralrarex.Plugins.Sensors.OM60.Docs.Parametrization;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.OM60.Docs.Bases
{
    /// <summary>
    /// The base class for the Data Acquisition documents view models.
    /// </summary>
    public abstract class DataAcquisitionDocViewModelBase : ChartDocViewModelBase
    {
        /// <summary>
        /// This field stays null on monitoring documents, because the line signal chart is only
        /// created for parametrization. AddChartSlidersToCharts depends on that null.
        /// </summary>
        private IStationaryChartAreaViewModel _lineSignalChart;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataAcquisitionDocViewModelBase"/> class.
        /// </summary>
        /// <param name="deviceModelManager">The device model manager.</param>
        protected DataAcquisitionDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator)
        {
        }

        /// <summary>
        /// Gets the display name of the document. This is the title of the document tab.
        /// </summary>
        public override string DisplayName => DocTitles.DataAcquisition;

        /// <summary>
        /// Gets the sorting index of the document. This determines the order of the documents.
        /// </summary>
        public override int SortingIndex => 0;

        /// <summary>
        /// Determines whether the current document is associated with the specified item.
        /// </summary>
        /// <param name="item">The item to check for association.</param>
        /// <returns>
        ///   <c>true</c> if the current document is associated with the item; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // The same class serves both tabs. A parametrization document attaches only to the
            // parametrization tab, and a monitoring document only to the monitoring tab.
            return !IsMonitoringDoc ? item is ParametrizationTabbedDocViewModel : item is MonitoringTabbedDocViewModel;
        }

        /// <summary>
        /// Initializes the device doc components.
        /// </summary>
        protected override void InitializeDeviceDocComponents()
        {
            // Both tabs get the measurement chart. Only parametrization gets the line signal chart
            // and, with it, the range sliders.
            InitializeMeasurementValueChart(ChartKeys.DataAcquisitionMeasurement);

            if (!IsMonitoringDoc)
            {
                InitializeLineSignalChart();
            }
        }

        /// <summary>
        /// Adds chart sliders to the line signal chart.
        /// </summary>
        protected override void AddChartSlidersToCharts()
        {
            // Without this guard, a monitoring document would call AddRangeSlider on a null chart.
            if (_lineSignalChart is null)
            {
                return;
            }

            // The lower and upper sliders are bound to the near and far range parameters, so
            // dragging a slider edits that parameter. Only the span between the two sliders is
            // shaded.
            var chartRangeSliderConfig = new ChartRangeSliderConfig
            {
                Orientation = SliderOrientation.Horizontal,
                IsBackgroundInsideFilled = true,
                IsBackgroundOutsideFilled = false,
                ParameterLowerSlider = DeviceModel.GetParameter<NearRangeParameter>(),
                ParameterUpperSlider = DeviceModel.GetParameter<FarRangeParameter>(),
                TitleLowerSlider = "Lower limit",
                TitleUpperSlider = "Upper limit",
            };

            ((IChartViewModel)_lineSignalChart).AddRangeSlider(chartRangeSliderConfig, true);
        }

        private void InitializeLineSignalChart()
        {
            var nearRange = DeviceModel.GetParameter<INearRangeParameter>();
            var farRange = DeviceModel.GetParameter<FarRangeParameter>();
            // The X axis spans from the near range limiter minimum to the far range limiter maximum, not the current values.
            var axisX = new ChartAxisConfig("Distance", Unit.Meter, nearRange.Limiter.Min, farRange.Limiter.Max);
            var axisY = new ChartAxisConfig("Intensity", Unit.None, 0, 120);

            var title = new ChartTitle("Line signal");

            var lineSignal = new BlobLineDataSource(DeviceModel.LineProfileBlob, DeviceModel.ConvertDataToPoints);
            // This keeps the instance returned by AddDeviceDocComponent, so the later slider setup
            // targets the same chart.
            _lineSignalChart = AddDeviceDocComponent(_chartAreaFactory.CreateStationaryChartAreaViewModel(title, axisX, axisY, CreateChartSettingSelector(ChartKeys.LineSignal)));
            _lineSignalChart.AddLineGraph("Line signal", lineSignal, SignalColors.StationaryValueColor);
        }
    }
}
