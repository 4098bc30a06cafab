/*
 * Shows RR30 signal processing as two stationary charts over the device's distance range: a point
 * chart of five captured peaks, each built from a distance and an amplitude signal, and a line
 * chart of FFT sample data. The peaks chart is created first so the FFT chart can copy its X range
 * at creation. While the doc is active, a handler on the peaks chart's primary X axis repeats that
 * copy on each range change. Sliders on the FFT chart show the FFT range bounds and the peak
 * detection on and off thresholds; only the range start is editable, and only outside monitoring.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.FFT;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Peak;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Peak.Amplitude;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Peak.Distance;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.RR30.Docs.Monitoring;
using Ralrarex.Plugins.Sensors.RR30.Docs.Parametrization;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Lines;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Points;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Charts.Types;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using ElvaRo.WPF.Charting.Axes;

namespace Ralrarex.Plugins.Sensors.RR30.Docs.Bases
{
    public abstract class SignalProcessingDocViewModelBase : DeviceDocBaseViewModel<RR30DeviceModelBase>
    {
        private readonly IChartAreaFactory _chartAreaFactory;
        private IStationaryChartAreaViewModel _fftChart;
        private IStationaryChartAreaViewModel _peaksChart;
        /// <summary>
        /// False by default; when true the doc joins the monitoring tabbed doc and the range start
        /// slider becomes read-only.
        /// </summary>
        protected bool IsMonitoringDoc;

        protected SignalProcessingDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager)
        {
            _chartAreaFactory = chartAreaFactory;
        }

        public override string DisplayName => DocTitles.SignalProcessing;

        public override int SortingIndex => 1;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            if (!IsMonitoringDoc)
            {
                return item is ParametrizationTabbedDocViewModel;
            }

            return item is MonitoringTabbedDocViewModel;
        }

        #region Initialize DeviceDocComponents

        /// <summary>
        /// Syncs once before subscribing so the FFT chart matches the peaks chart even if that
        /// range changed while the doc was inactive; later changes arrive through the handler.
        /// </summary>
        protected override void ActivateContent()
        {
            base.ActivateContent();

            SetAxisXRangeOfFftChartByAxisXRangeOfPeaksChart();
            RegisterOnPeaksChartAxisXRangeChangedEvent();
        }

        /// <summary>
        /// Removing the handler on each deactivation keeps repeated activations from stacking
        /// duplicate subscriptions on the axis, each of which would run the sync again.
        /// </summary>
        protected override void DeactivateContent()
        {
            DeRegisterPeaksChartAxisXRangeChangedEvent();
            base.DeactivateContent();
        }

        protected override void InitializeDeviceDocComponents()
        {
            // Order matters: InitializeFftChart reads the peaks chart's X axis, and if the peaks
            // chart did not exist yet that lookup would fail and the initial sync would be
            // skipped.
            InitializeCapturedPeaksChart();
            InitializeFftChart();
        }

        protected override void AddChartSlidersToCharts()
        {
            ChartSliderConfig rangeStartSlider = new()
            {
                Orientation = SliderOrientation.Horizontal,
                Parameter = DeviceModel.GetParameter<IFftRangeStartParameter>(),
                IsReadOnly = IsMonitoringDoc,
                Color = SignalColors.AlertColor
            };

            // The range end is shown but never editable, in either doc.
            ChartSliderConfig rangeEndSlider = new()
            {
                Orientation = SliderOrientation.Horizontal,
                Parameter = DeviceModel.GetParameter<IFftRangeEndParameter>(),
                IsReadOnly = true,
                Color = SignalColors.AlertColor
            };

            _fftChart.AddSlider(rangeStartSlider);
            _fftChart.AddSlider(rangeEndSlider);

            // The lower slider tracks the peak detection on threshold and the upper the off
            // threshold; both are read-only in both docs.
            ChartRangeSliderConfig thresholdSlider = new()
            {
                Orientation = SliderOrientation.Vertical,
                ParameterLowerSlider = DeviceModel.GetParameter<IThresholdPeakDetectionOnParameter>(),
                ParameterUpperSlider = DeviceModel.GetParameter<IThresholdPeakDetectionOffParameter>(),
                IsReadOnly = true
            };
            _fftChart.AddRangeSlider(thresholdSlider, true);
        }

        private void InitializeCapturedPeaksChart()
        {
            ChartTitle chartTitle = new("Captured Peaks");
            // Both charts span the device's distance range on X; the peaks chart allows amplitudes
            // up to 70 dB, the FFT chart only up to 30 dB.
            ChartAxisConfig axisXConfig = new("Distance", Unit.Meter, DeviceModel.DistanceMinRangeValue, DeviceModel.DistanceMaxRangeValue);
            ChartAxisConfig axisYConfig = new("Amplitude", Unit.Decibel, 0, 70);
            PointStationaryDataSource pointsDataSource = CreatePointsBySignalDataSource();

            _peaksChart = AddDeviceDocComponent(
                _chartAreaFactory.CreateStationaryChartAreaViewModel(chartTitle, axisXConfig, axisYConfig,
                    CreateChartSettingSelector(ChartKeys.CapturedPeaks)));

            _peaksChart.AddPointGraph(pointsDataSource, SignalColors.StationaryValueColor);
            // Only the peaks chart gets the X auto-scale toolbar option; the FFT chart takes its X
            // range from this chart instead.
            _peaksChart.HasToolbarAutoScaleOptionAxisX = true;
        }

        private void InitializeFftChart()
        {
            ChartTitle chartTitle = new("Fast Fourier Transformation (FFT) Data");
            ChartAxisConfig axisXConfig = new("Distance", Unit.Meter, DeviceModel.DistanceMinRangeValue, DeviceModel.DistanceMaxRangeValue);
            ChartAxisConfig axisYConfig = new("Amplitude", Unit.Decibel, 0, 30);

            // The data source is given the FFT sample bytes, the range start and end parameters
            // and the device's byte-to-Y conversion function to produce the line points.
            OctetStringBoundXRangeDataSource fftDataSource = new(
                DeviceModel.GetParameter<IFftDataSamplesParameter>(),
                DeviceModel.GetParameter<IFftRangeStartParameter>(),
                DeviceModel.GetParameter<IFftRangeEndParameter>(),
                DeviceModel.BytesToPointYValuesConversionFunc);

            _fftChart = AddDeviceDocComponent(
                _chartAreaFactory.CreateStationaryChartAreaViewModel(chartTitle, axisXConfig, axisYConfig,
                    CreateChartSettingSelector(ChartKeys.FastFourierTransformation)));

            _fftChart.AddLineGraph("FFT", fftDataSource, SignalColors.StationaryValueColor);

            // Runs at creation as well as on activation, so the FFT chart starts out with the
            // peaks chart's range.
            SetAxisXRangeOfFftChartByAxisXRangeOfPeaksChart();
        }

        #endregion //Initialize DeviceDocComponents

        #region Helper Methods

        /// <summary>
        /// Five points, Peak 0 to Peak 4, each taking X from the peak's distance signal and Y from
        /// its amplitude signal, matching the meter and decibel axes.
        /// </summary>
        private PointStationaryDataSource CreatePointsBySignalDataSource()
        {
            return new PointStationaryDataSource(
            [
                CreateDataSourcePoint("Peak 0", DeviceModel.GetSignal<IPeak0DistanceSignal>(), DeviceModel.GetSignal<IPeak0AmplitudeSignal>()),
                CreateDataSourcePoint("Peak 1", DeviceModel.GetSignal<IPeak1DistanceSignal>(), DeviceModel.GetSignal<IPeak1AmplitudeSignal>()),
                CreateDataSourcePoint("Peak 2", DeviceModel.GetSignal<IPeak2DistanceSignal>(), DeviceModel.GetSignal<IPeak2AmplitudeSignal>()),
                CreateDataSourcePoint("Peak 3", DeviceModel.GetSignal<IPeak3DistanceSignal>(), DeviceModel.GetSignal<IPeak3AmplitudeSignal>()),
                CreateDataSourcePoint("Peak 4", DeviceModel.GetSignal<IPeak4DistanceSignal>(), DeviceModel.GetSignal<IPeak4AmplitudeSignal>())
            ]);
        }

        private void RegisterOnPeaksChartAxisXRangeChangedEvent()
        {
            if (TryGetPrimaryAxisXOfPeaksChart(out PrimaryAxisX primaryAxisX))
            {
                primaryAxisX.RangeChanged += PeaksChart_PrimaryAxisX_RangeChanged;
            }
        }

        private void DeRegisterPeaksChartAxisXRangeChangedEvent()
        {
            if (TryGetPrimaryAxisXOfPeaksChart(out PrimaryAxisX primaryAxisX))
            {
                primaryAxisX.RangeChanged -= PeaksChart_PrimaryAxisX_RangeChanged;
            }
        }

        /// <summary>
        /// _fftChart is used without a null check, so this expects InitializeFftChart to have run;
        /// when the peaks chart axis is unavailable the FFT range is left unchanged.
        /// </summary>
        private void SetAxisXRangeOfFftChartByAxisXRangeOfPeaksChart()
        {
            if (TryGetPrimaryAxisXOfPeaksChart(out PrimaryAxisX primaryAxisX))
            {
                _fftChart.SetAxisXRangeByCode(primaryAxisX.ActualMinimum, primaryAxisX.ActualMaximum);
            }
        }

        /// <summary>
        /// Reaches the axis through the concrete StationaryChartAreaViewModel and
        /// StationaryChartViewModel types; if either cast fails or the axis is null, it returns
        /// false and all three callers silently do nothing.
        /// </summary>
        private bool TryGetPrimaryAxisXOfPeaksChart(out PrimaryAxisX primaryAxisX)
        {
            StationaryChartViewModel chart = (_peaksChart as StationaryChartAreaViewModel)?.ChartVm as StationaryChartViewModel;
            primaryAxisX = chart?.PrimaryAxisX;
            return primaryAxisX != null;
        }

        /// <summary>
        /// Ignores the event arguments and rereads ActualMinimum and ActualMaximum from the axis
        /// itself.
        /// </summary>
        private void PeaksChart_PrimaryAxisX_RangeChanged(object sender, RangeChangedEventArgs e)
        {
            SetAxisXRangeOfFftChartByAxisXRangeOfPeaksChart();
        }

        #endregion //Helper Methods

        #region UI Helper Methods

        private static DataSourcePointBySignals CreateDataSourcePoint(string title, INumericSignal xValueSignal, INumericSignal yValueSignal)
        {
            DataSourcePointBySignals dsPoint = new(title, xValueSignal, yValueSignal);
            dsPoint.AddIsActiveFunc(IsPointActiveFunc);
            return dsPoint;
        }

        /// <summary>
        /// A point counts as inactive only when both coordinates compare equal to zero under
        /// DoubleEx.EqualsToOneThousandth: a peak at distance 0 with amplitude 0 is inactive, while
        /// one at 1.5 m with amplitude 0 stays active because its X differs from zero.
        /// </summary>
        private static bool IsPointActiveFunc(IDataSourcePoint dataSourcePoint)
        {
            bool xNotZero = !DoubleEx.EqualsToOneThousandth(dataSourcePoint.XValue, 0);
            bool yNotZero = !DoubleEx.EqualsToOneThousandth(dataSourcePoint.YValue, 0);
            return xNotZero || yNotZero;
        }

        #endregion //UI Helper Methods
    }
}
