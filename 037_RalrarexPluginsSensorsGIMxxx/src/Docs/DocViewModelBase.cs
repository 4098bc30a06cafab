/*
 * Shared base for the slope documents. It creates slope signal selectors, a gauge that matches the
 * device's dimensionality and a slope-over-time chart, then feeds the chart and gauge with
 * whatever signals the selectors currently pick. Initialization builds the selectors first, but
 * the gauges are constructed with the active-signal fields, which are only filled later. That
 * happens when ActivateContent or AddValueOverTimeGraphsToCharts runs the shared update. While the
 * content is active, a change on either selector re-runs that update. Subclasses only say whether
 * they are the monitoring variant, which is passed to the two-dimensional gauge.
 */
using System;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.GIMxxx.Docs.Gauges;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Utils;

namespace Ralrarex.Plugins.Sensors.GIMxxx.Docs
{
    public abstract class DocViewModelBase : DeviceDocBaseViewModel<GIMxxxDeviceModelBase>
    {
        private readonly IChartAreaFactory _chartAreaFactory;

        /// <summary>
        /// Signals currently chosen by the selectors; the lateral one stays null for
        /// one-dimensional models because no lateral selector exists for them.
        /// </summary>
        private INumericSignal _activeSlopeLateralSignal;
        private INumericSignal _activeSlopeLongitudinalSignal;
        /// <summary>
        /// At most one of the two gauges is set, chosen by the model type; the other stays null and
        /// is skipped by the null-conditional updates.
        /// </summary>
        private Inclinometer1DGaugeViewModel _inclinometer1DGaugeVm;
        private Inclinometer2DGaugeViewModel _inclinometer2DGaugeVm;
        private ILineOverTimeChartAreaViewModel _measurementValueChart;

        /// <summary>
        /// The lateral selector exists only for two-dimensional models; both selectors are disposed
        /// on Dispose and when the components are disposed.
        /// </summary>
        private ISignalSelector<INumericSignal> _slopeLateralSignalSelector;
        private ISignalSelector<INumericSignal> _slopeLongitudinalSignalSelector;

        protected DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager)
        {
            _chartAreaFactory = chartAreaFactory;
        }

        public abstract bool IsMonitoringViewModel { get; }

        /// <inheritdoc />
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is GIMxxx.Pages.DevicePage;
        }

        public override void Dispose()
        {
            DisposeSignalSelectors();
            base.Dispose();
        }

        /// <summary>
        /// Selectors are disposed along with the components because InitSlopeSignals creates new
        /// ones on every reinitialization.
        /// </summary>
        protected override void DisposeDeviceDocComponents()
        {
            DisposeSignalSelectors();
            base.DisposeDeviceDocComponents();
        }

        protected override void ActivateContent()
        {
            base.ActivateContent();

            // The handler is subscribed here and removed in DeactivateContent, so it runs only
            // while the document is active. The update straight afterwards picks up any selection
            // made while the document was inactive.
            _slopeLongitudinalSignalSelector?.Do(x => x.SelectedSignalChanged += SlopeSignalSelector_SelectedSignalChanged)
                ;
            _slopeLateralSignalSelector?.Do(x => x.SelectedSignalChanged += SlopeSignalSelector_SelectedSignalChanged);

            UpdateActiveSlopeSignalsAndUpdateOnChartAndGauges();
        }

        protected override void DeactivateContent()
        {
            _slopeLongitudinalSignalSelector?.Do(x => x.SelectedSignalChanged -= SlopeSignalSelector_SelectedSignalChanged)
                ;
            _slopeLateralSignalSelector?.Do(x => x.SelectedSignalChanged -= SlopeSignalSelector_SelectedSignalChanged);

            base.DeactivateContent();
        }

        protected override void InitializeDeviceDocComponents()
        {
            InitSlopeSignals();
            InitializeGaugesAndChart();
        }

        protected override void AddValueOverTimeGraphsToCharts()
        {
            UpdateActiveSlopeSignalsAndUpdateOnChartAndGauges();
        }

        private void DisposeSignalSelectors()
        {
            _slopeLongitudinalSignalSelector?.Dispose();
            _slopeLateralSignalSelector?.Dispose();
        }

        private void InitializeGaugesAndChart()
        {
            // Pattern match on the model type; a model that derives from neither base gets no
            // gauge, only the chart.
            switch (DeviceModel)
            {
                case GIMxxxDeviceModel1DimBase:
                    _inclinometer1DGaugeVm =
                        AddDeviceDocComponent(new Inclinometer1DGaugeViewModel(DeviceModel,
                            _activeSlopeLongitudinalSignal));
                    break;
                case GIMxxxDeviceModel2DimBase:
                    _inclinometer2DGaugeVm =
                        AddDeviceDocComponent(new Inclinometer2DGaugeViewModel(DeviceModel,
                            DeviceModel.OrientationSettings,
                            _activeSlopeLongitudinalSignal, _activeSlopeLateralSignal, IsMonitoringViewModel));
                    break;
            }

            ChartTitle measurementValueChartTitle = DeviceModel is GIMxxxDeviceModel1DimBase
                ? new ChartTitle("Slope Longitudinal over Time")
                : new ChartTitle("Slope Longitudinal & Lateral over Time");

            // The axis uses the model's slope unit, and its range runs from the model's minimum to
            // maximum slope degree values.
            var slopeAxisConfig = new ChartAxisConfig("Slope", DeviceModel.SlopeUnit,
                DeviceModel.SlopeMinDegreeRange, DeviceModel.SlopeMaxDegreeRange);

            _measurementValueChart =
                AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(
                    measurementValueChartTitle, slopeAxisConfig));
        }


        private void InitSlopeSignals()
        {
            // Reset first so that a lateral selector left from a previous two-dimensional model
            // does not survive for a one-dimensional one.
            _slopeLateralSignalSelector = null;
            _slopeLongitudinalSignalSelector = new SlopeLongitudinalSignalSelector(DeviceModel);

            if (DeviceModel is GIMxxxDeviceModel2DimBase)
                _slopeLateralSignalSelector = new SlopeLateralSignalSelector(DeviceModel);
        }

        private void UpdateActiveSlopeSignalsAndUpdateOnChartAndGauges()
        {
            UpdateActiveSlopeSignals();

            UpdateActiveSlopeSignalsOnChart();

            UpdateActiveSlopeSignalsOnGauges();
        }

        private void UpdateActiveSlopeSignalsOnGauges()
        {
            _inclinometer1DGaugeVm?.UpdateSignal(_activeSlopeLongitudinalSignal);
            _inclinometer2DGaugeVm?.UpdateSignals(_activeSlopeLongitudinalSignal, _activeSlopeLateralSignal);
        }

        private void UpdateActiveSlopeSignalsOnChart()
        {
            // Graphs are cleared and added again on each update, so a new selection replaces the
            // old lines instead of stacking on them; a null signal simply leaves its line out.
            _measurementValueChart.ClearGraphs();

            if (_activeSlopeLongitudinalSignal is not null)
            {
                var dataSource = new NumericSignalOverTimeDataSource(_activeSlopeLongitudinalSignal);
                _measurementValueChart.AddGraph("Longitudinal", dataSource, SignalColors.OverTimeValueColor);
            }

            if (_activeSlopeLateralSignal is not null)
            {
                var arcDataSource = new NumericSignalOverTimeDataSource(_activeSlopeLateralSignal);
                _measurementValueChart.AddGraph("Lateral", arcDataSource, SignalColors.SliderSecondaryColor);
            }
        }

        private void UpdateActiveSlopeSignals()
        {
            // Only the selector is null-checked here; for a one-dimensional model the lateral
            // signal therefore becomes null.
            _activeSlopeLongitudinalSignal = _slopeLongitudinalSignalSelector?.SelectedSignal.Signal;
            _activeSlopeLateralSignal = _slopeLateralSignalSelector?.SelectedSignal.Signal;
        }

        private void SlopeSignalSelector_SelectedSignalChanged(object sender, EventArgs e)
        {
            // Both selectors share this handler, so a change on either one refreshes both signals,
            // the chart and the gauge together.
            UpdateActiveSlopeSignalsAndUpdateOnChartAndGauges();
        }
    }
}
